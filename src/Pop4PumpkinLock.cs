/*
 * Reveals the hammer once both pumpkin lock flags are saved. OpenInit checks when the pop-up
 * opens, and LockOpen checks right after an unlock, so the hammer appears on whichever lock is
 * opened second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop4PumpkinLock : LockSpriteBase
{
    public Image m_HummerImage;

    protected override void OpenInit()
    {
        base.OpenInit();
        if(GameDataManager.GetOpreationData("OpenM4PumpkinLock1") && GameDataManager.GetOpreationData("OpenM4PumpkinLock2"))
        {
            m_HummerImage.Visiable(true);
        }
    }
    public override void LockOpen()
    {
        base.LockOpen();
        if (GameDataManager.GetOpreationData("OpenM4PumpkinLock1") && GameDataManager.GetOpreationData("OpenM4PumpkinLock2"))
        {
            m_HummerImage.Show(true);
        }
    }
}
