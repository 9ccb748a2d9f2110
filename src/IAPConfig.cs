using UnityEngine;

/// <summary>
/// 商品配置文件
/// </summary>
[System.Serializable]
public class IAPConfig
{
    /// <summary>
    /// 所有商品的配置
    /// </summary>
    public IAPItem[] iAPConfig;


    /// <summary>
    /// 通过ID 获得物品的配置信息
    /// </summary>
    public IAPItem GetIAPItemByID(int ID)
    {
        // Linear scan. The first entry with a matching ID wins, and null means not found.
        for (int i = 0; i < iAPConfig.Length; i++)
        {
            if (iAPConfig[i].ID == ID)
            {
                return iAPConfig[i];
            }
        }
        return null;
    }

	/// <summary>
	/// 通过商品 id 获得物品的配置信息
	/// </summary>
	public IAPItem GetIAPItemByProductID(string ID)
	{
		// Exact, case-sensitive match on Product_ID; null when nothing matches.
		for (int i = 0; i < iAPConfig.Length; i++)
		{
			if (iAPConfig[i].Product_ID == ID)
			{
				return iAPConfig[i];
			}
		}
		return null;
	}
}

/// <summary>
/// 商品类
/// </summary>
[System.Serializable]
public class IAPItem
{
    /// <summary>
    /// 物品的唯一ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 商品 id（根据包名获取）
    /// </summary>

    public string Product_ID;

    /// <summary>
    /// 购买数量
    /// </summary>
    public int BuyNum;

    /// <summary>
    /// 物品的介绍
    /// </summary>
    public string Describe;

    /// <summary>
    /// 物品的价格
    /// </summary>
    public string Price;

    /// <summary>
    /// 物品的类型
    /// </summary>
    public int ProductType = 1;

    ////以下 针对中国特化处理
    /// <summary>
    /// 物品的价格
    /// </summary>
    public int CN_Price;

    /// <summary>
    /// 购买数量
    /// </summary>
    public int CN_BuyNum;

    /// <summary>
    /// 物品的介绍
    /// </summary>
    public string CN_Describe;

    /// <summary>
    /// 物品首次购买赠送
    /// </summary>
    public int CN_FirstBuyGiveNum;

}


/// <summary>
/// 购买结果
/// </summary>
public class IAPResult
{
    /// <summary>
    /// -ID    
    /// </summary>
    public int ID;

    /// <summary>
    /// 购买数量
    /// </summary>
    public int BuyNum;
    public IAPResult() { }

    public IAPResult(int id)
    {
        // Needs IAPManager.Instance to exist. An unknown id gives Create a null item, which
        // throws.
        var iapItem = IAPManager.Instance.GetIAPItemByID(id);        
        Create(iapItem);     
    }
   
    /// <summary>
    /// Copies CN_BuyNum, not BuyNum, so the granted quantity comes from the China fields. Returns
    /// this so it can follow the constructor.
    /// </summary>
    public IAPResult Create(IAPItem iapItem)
    {
        this.ID = iapItem.ID;
        this.BuyNum = iapItem.CN_BuyNum;
        return this;
    }
}
