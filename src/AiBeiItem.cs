/*
 * Serializable product entry with numeric ID, product id string, price, purchase count, type
 * defaulting to 1, and description.
 */
using System;
using UnityEngine;

[Serializable]
public class AiBeiItem
{
    [Header("商品ID")]
    public int ID;

    [Header("商品价格")]
    public string Product_ID;

    public int Price;

    [Header("购买商品数量")]
    public int BuyNum;

    public int ProductType = 1;

    [Header("商品描述")]
    public string Describe = "";
}
