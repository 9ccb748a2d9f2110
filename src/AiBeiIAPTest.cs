/*
 * Test behaviour: Start calls AiBei_IAP.init, and OnGUI draws one large button that buys product 1
 * and ignores the result.
 */
using UnityEngine;

public class AiBeiIAPTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AiBei_IAP.init();
    }




    private void OnGUI()
    {
        GUI.skin.textArea.fontSize = 50;
        GUI.skin.button.fontSize = 50;
        Rect rect = new Rect(100, 300, 450, 300);//创建图片所在区域

        if (GUI.Button(rect, "payTest"))
        {
            AiBei_IAP.BuyProduct(1, (bool suc, string result) =>
             {

             });
        }

    }
}
