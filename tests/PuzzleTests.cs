/*
 * Drives the missions' puzzles and locks the way a player would, using the Play helpers. Each test
 * calls Play.Reset, starts a mission, and builds the pop it needs under that mission with Add and
 * Part. Pop then calls Init and Btn_Open before the test presses buttons or sends drags. Results
 * are read from saved operation flags (Saved), the bag, the top text and the chat paragraph.
 * Anything driven by time is checked only after Play.Run has advanced the engine. The
 * Collection("Game") attribute keeps these tests from running in parallel with each other over the
 * shared singletons.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The puzzles and locks of the missions, each solved from its start, and their wrong moves.</summary>
[Collection("Game")]
public class PuzzleTests
{
    /// <summary>The paragraph the chat window shows, or null when it is closed.</summary>
    static string Chat()
    {
        // Reads the private m_ParagraphId by reflection. A missing window and an inactive one both
        // give null, so a closed chat compares equal to null rather than to the last paragraph
        // shown.
        var chat = Play.Window<Window_Chat>(WindowName.Window_Chat);
        return chat == null || !chat.gameObject.activeSelf ? null : (string)typeof(Window_Chat).GetField("m_ParagraphId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chat);
    }

    /// <summary>
    /// Gives the text only while its object is active, so a message that has been hidden reads as
    /// null instead of as stale text.
    /// </summary>
    static string Top { get { return UIRoot.Instance.m_TopText.gameObject.activeSelf ? UIRoot.Instance.m_TopText.text : null; } }

    /// <summary>
    /// True once the operation's flag has been saved; the tests use it as the sign that a lock
    /// opened or an item was used.
    /// </summary>
    static bool Saved(string operation) { return GameDataManager.GetOpreationData(operation); }

    /// <summary>A pop of the open mission's scene: its fields set, then Init as the mission's Init does for m_Pops, then opened.</summary>
    static T Pop<T>(string name, System.Action<T> scene) where T : PopBase
    {
        // The object is parented under the open mission before the callback runs, so the
        // callback's Part calls put children under it. The fields are set before Init so Init
        // finds them as a scene would hold them; Btn_Open comes last.
        T pop = Play.Add<T>(name);
        scene(pop);
        pop.Init();
        pop.Btn_Open();
        return pop;
    }

    /// <summary>
    /// Child i is named name + i, for example "Digit0", "Digit1" and "Digit2" when count is 3.
    /// Array index and child index agree, so m_Texts[1] is "Digit1".
    /// </summary>
    static T[] Parts<T>(Component owner, string name, int count) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => Play.Part<T>(owner, name + i)).ToArray();
    }

    /// <summary>
    /// New sprites named S0, S1 and so on; the tests tell them apart by reference with Assert.Same.
    /// </summary>
    static Sprite[] Sprites(int count) { return Enumerable.Range(0, count).Select(i => new Sprite { name = "S" + i }).ToArray(); }

    /// <summary>Gives the item and touches its bag slot.</summary>
    static void Use(string item) { Play.Give(item); Play.Select(item); }

    /// <summary>Mission 1 with the box opened from its bag item.</summary>
    static M1Box Box()
    {
        // Mission index 0 is Mission1. Using the M1Box item is expected to bring up an object
        // named M1Box under the mission, which Find then looks up by that name.
        Play.StartMission<Mission1>(0);
        Use("M1Box");
        return MissionManager.Instance.m_MissionNow.transform.Find("M1Box").GetComponent<M1Box>();
    }

    [Fact]
    public void M1BoxTakesTheThreeStonesThenShowsTheDoorArrow()
    {
        Play.Reset();
        var box = Box();
        var mission = (Mission1)MissionManager.Instance.m_MissionNow;
        // The door is marked open and the cursor hidden beforehand, so the cursor's alpha at the
        // end shows what placing the stones did.
        GameDataManager.SaveOperationData("OpenM1Door");
        mission.m_NextMissionCursor.InVisiable();
        Assert.True(box.gameObject.activeSelf);
        // The knife is not a stone: placing it must save none of the three stone flags and leave
        // the third stone image transparent.
        Use("M1Knife");
        box.Btn_SetStone();
        Assert.False(Saved("SetM1Stone0") || Saved("SetM1Stone1") || Saved("SetM1Stone2"));
        Assert.Equal(0, box.m_StoneImages[2].color.a);
        foreach (string stone in new[] { "M1StoneRed", "M1StoneBlue", "M1StoneGreen" })
        {
            // Each stone is given and selected before Btn_SetStone, so every placement uses
            // whichever item is selected at that moment.
            Use(stone);
            box.Btn_SetStone();
        }
        // Lets the placement effects finish before the alpha, the chat paragraph "24" and the
        // cursor are checked.
        Play.Run();
        Assert.True(Saved("SetM1Stone0") && Saved("SetM1Stone1") && Saved("SetM1Stone2") && Saved("SetM1AllStones"));
        Assert.Equal(1, box.m_StoneImages[2].color.a);
        Assert.False(Play.Bag.HasItem("M1StoneRed"));
        Assert.Equal("24", Chat());
        Assert.Equal(1, mission.m_NextMissionCursor.color.a);
    }

    [Fact]
    public void M1BoxTurnipCodeOpensOn312AndAskForASliceWithout()
    {
        Play.Reset();
        var box = Box();
        Assert.False(box.m_OpenGo.activeInHierarchy);
        Assert.Equal("000", box.m_Texts[0].text + box.m_Texts[1].text + box.m_Texts[2].text);
        // With no slice selected, a trigger only shows the hint and saves nothing.
        box.Btn_TriggerClick(0);
        Assert.Equal("Something should go here.", Top);
        Assert.False(Saved("SetM1TurnipSlice0"));
        Use("M1TurnipSlice");
        // With the slice selected, touching the three triggers places it; the slice leaves the bag
        // and the skip button appears.
        for (int i = 0; i < 3; i++) box.Btn_TriggerClick(i);
        Assert.False(Play.Bag.HasItem("M1TurnipSlice"));
        Assert.True(Play.Common.m_SkipBtn.activeSelf);
        Play.Run();
        Assert.Equal(1, box.m_Texts[2].color.a);
        // Trigger 0 turns digits 0 and 1, trigger 1 digits 0 and 2: 1 + 2 gives 3,1,2.
        box.Btn_TriggerClick(0);
        // After trigger 0 and then trigger 1 the digits read 2,1,1, which is not the code, so
        // OpenM1Box must still be unsaved.
        box.Btn_TriggerClick(1);
        Assert.False(Saved("OpenM1Box"));
        // The second touch on trigger 1 turns 2,1,1 into 3,1,2, which opens the box. The run lets
        // the opening show before the checks.
        box.Btn_TriggerClick(1);
        Play.Run();
        Assert.Equal("312", box.m_Texts[0].text + box.m_Texts[1].text + box.m_Texts[2].text);
        Assert.True(Saved("OpenM1Box"));
        Assert.True(box.m_OpenGo.activeSelf);
        Assert.False(box.m_CloseGo.activeSelf);
        // Once the box is open the skip button is hidden again, and chat paragraph "19" is shown.
        Assert.False(Play.Common.m_SkipBtn.activeSelf);
        Assert.Equal("19", Chat());
    }

    [Fact]
    public void M1BoxSkipCostsItsGoldAndOpensTheBox()
    {
        Play.Reset();
        var box = Box();
        Use("M1TurnipSlice");
        for (int i = 0; i < 3; i++) box.Btn_TriggerClick(i);
        // The skip cost is shown as "x3".
        Assert.Equal("x3", Play.Common.m_SkipNumText.text);
        // With 2 gold, less than the 3 needed, the skip keeps the gold, leaves the box shut and
        // opens Window_CW instead.
        GameDataManager.Gold = 2;
        Play.Common.Btn_Skip();
        Assert.Equal(2, GameDataManager.Gold);
        Assert.False(Saved("OpenM1Box"));
        Assert.True(Play.Window<Window_CW>(WindowName.Window_CW).gameObject.activeSelf);
        // Window_CW is closed so the second skip is not hidden behind it.
        WindowManager.Instance.CloseWindow(WindowName.Window_CW);
        // With 5 gold the skip takes 3 and leaves 2 (5 - 3 = 2), then opens the box as solving it
        // would.
        GameDataManager.Gold = 5;
        Play.Common.Btn_Skip();
        Play.Run();
        Assert.Equal(2, GameDataManager.Gold);
        Assert.True(Saved("OpenM1Box"));
        Assert.Equal("19", Chat());
    }

    [Fact]
    public void DigitLockWrapsEachDigitAndOpensWhenAllEqualTheKey()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var lockText = Pop<LockTextBase>("PopDigits", p =>
        {
            p.m_OpreationName = "OpenDigits";
            // With m_MaxKey 3 each digit steps 0, 1, 2 and wraps back to 0. The key is 2,0,1.
            p.m_MaxKey = 3;
            p.m_Key = new[] { 2, 0, 1 };
            p.m_Texts = Parts<Text>(p, "Digit", 3);
            p.m_Triggers = Parts<Image>(p, "Trigger", 3);
        });
        // Two touches on digit 0 and two on digit 1 give "22".
        lockText.Btn_TriggerClick(0);
        lockText.Btn_TriggerClick(0);
        lockText.Btn_TriggerClick(1);
        lockText.Btn_TriggerClick(1);
        Assert.Equal("22", lockText.m_Texts[0].text + lockText.m_Texts[1].text);
        // A third touch on digit 1 wraps 2 to 0. The digits read 2,0,0, one short of the key.
        lockText.Btn_TriggerClick(1);
        Assert.Equal("0", lockText.m_Texts[1].text);
        Assert.False(Saved("OpenDigits"));
        // One touch on digit 2 makes 2,0,1, which equals the key. The flag is saved and every
        // trigger stops taking touches.
        lockText.Btn_TriggerClick(2);
        Assert.True(Saved("OpenDigits"));
        Assert.All(lockText.m_Triggers, t => Assert.False(t.raycastTarget));
    }

    [Fact]
    public void DrawerLockTurnsItsPicturesAndSlidesOpen()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var sprites = Sprites(3);
        var drawer = Pop<Pop1DrawLock>("Pop1DrawLock", p =>
        {
            p.m_OpreationName = "OpenM1DrawLock";
            p.m_Sprites = sprites;
            p.m_Key = new[] { 1, 2 };
            p.m_Triggers = Parts<Image>(p, "Trigger", 2);
            p.m_OpenTrans = Play.Part<RectTransform>(p, "Drawer");
        });
        // Triggers start on picture 0; each touch advances a trigger's picture index by one.
        Assert.Same(sprites[0], drawer.m_Triggers[1].sprite);
        // One touch on each trigger gives 1,1, not the key 1,2.
        drawer.Btn_TriggerClick(0);
        drawer.Btn_TriggerClick(1);
        Assert.False(Saved("OpenM1DrawLock"));
        // A second touch on trigger 1 gives 1,2. The lock opens, and trigger 1 now shows
        // sprites[2], so a trigger shows the sprite whose index is its value.
        drawer.Btn_TriggerClick(1);
        Assert.True(Saved("OpenM1DrawLock"));
        Assert.Same(sprites[2], drawer.m_Triggers[1].sprite);
        // The drawer sits at y -135 just as the key matches and at -134 after the run, so the
        // slide plays over time.
        Assert.Equal(-135, drawer.m_OpenTrans.anchoredPosition.y);
        Play.Run();
        Assert.Equal(-134, drawer.m_OpenTrans.anchoredPosition.y);
    }

    [Fact]
    public void TheHammerShowsOnlyWhenBothPumpkinLocksAreOpen()
    {
        Play.Reset();
        Play.StartMission<Mission4>(2);
        // One hammer image under the mission, hidden at first, is shared by both locks through
        // m_HummerImage.
        var hammer = Play.Add<Image>("Hammer");
        hammer.InVisiable(false);
        var locks = new[] { 1, 2 }.Select(n => Pop<Pop4PumpkinLock>("Pop4PumpkinLock" + n, p =>
        {
            p.m_OpreationName = "OpenM4PumpkinLock" + n;
            p.m_Sprites = Sprites(4);
            // Four pictures and a key of 3: three touches move the single trigger from 0 to 3.
            p.m_Key = new[] { 3 };
            p.m_Triggers = Parts<Image>(p, "Trigger", 1);
            p.m_HummerImage = hammer;
        })).ToArray();
        for (int i = 0; i < 3; i++) locks[0].Btn_TriggerClick(0);
        Play.Run();
        Assert.True(Saved("OpenM4PumpkinLock1"));
        // Opening only the first lock saves its flag but leaves the hammer transparent.
        Assert.Equal(0, hammer.color.a);
        for (int i = 0; i < 3; i++) locks[1].Btn_TriggerClick(0);
        // With both locks open, the hammer is shown and takes touches.
        Assert.True(hammer.raycastTarget);
        Assert.Equal(1, hammer.color.a);
    }

    /// <summary>
    /// Gives the live m_Keys array, not a copy, so later changes made by the pop can be seen
    /// through it.
    /// </summary>
    static int[] LLKKeys(Pop4LLK llk) { return (int[])typeof(Pop4LLK).GetField("m_Keys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(llk); }

    static Pop4LLK LLK()
    {
        Play.StartMission<Mission4>(2);
        return Pop<Pop4LLK>("Pop4LLK", p =>
        {
            p.m_OpreationName = "OpenM4LLK";
            p.m_LLKSprites = Sprites(14);
            // 70 tiles share 14 pictures. A tile shows the sprite at its key's index.
            p.m_Triggers = Parts<Image>(p, "Tile", 70);
        });
    }

    [Fact]
    public void LinkGameRemovesEqualPairsAndOpensWhenTheBoardIsClear()
    {
        Play.Reset();
        var llk = LLK();
        // Cloned so the pairing plan is made from the starting keys and is not changed while tiles
        // are cleared.
        int[] keys = (int[])LLKKeys(llk).Clone();
        Assert.Equal(llk.m_LLKSprites[keys[5]], llk.m_Triggers[5].sprite);
        // Tiles are grouped by key and touched in consecutive pairs of the same kind. This needs
        // an even count of each kind, since tiles[i + 1] is read.
        foreach (var kind in Enumerable.Range(0, 70).GroupBy(i => keys[i]))
        {
            int[] tiles = kind.ToArray();
            for (int i = 0; i < tiles.Length; i += 2)
            {
                // Checked before every pair, so the lock may open only after the last pair.
                Assert.False(Saved("OpenM4LLK"));
                llk.Btn_TriggerClick(tiles[i]);
                llk.Btn_TriggerClick(tiles[i + 1]);
            }
        }
        Play.Run();
        Assert.True(Saved("OpenM4LLK"));
        // After the run every tile is transparent and none takes touches.
        Assert.All(llk.m_Triggers, t => Assert.Equal(0, t.color.a));
        Assert.All(llk.m_Triggers, t => Assert.False(t.raycastTarget));
    }

    [Fact]
    public void LinkGameMismatchMovesTheSelectionAndASecondTapDropsIt()
    {
        Play.Reset();
        var llk = LLK();
        int[] keys = LLKKeys(llk);
        // c is searched for from index 2 on, so it is another tile of b's kind and not b itself.
        int a = 0, b = 1, c = System.Array.IndexOf(keys, keys[1], 2);
        llk.Btn_TriggerClick(a);
        // A selected tile turns grey.
        Assert.Equal(Color.grey, llk.m_Triggers[a].color);
        // Touching a tile of a different kind moves the selection to it: a goes back to white, b
        // turns grey, and a keeps its key.
        llk.Btn_TriggerClick(b);
        Assert.Equal(Color.white, llk.m_Triggers[a].color);
        Assert.Equal(Color.grey, llk.m_Triggers[b].color);
        Assert.NotEqual(-1, keys[a]);
        // A second touch on the selected tile drops the selection.
        llk.Btn_TriggerClick(b);
        Assert.Equal(Color.white, llk.m_Triggers[b].color);
        // c alone is now selected, so nothing is cleared yet.
        llk.Btn_TriggerClick(c);
        Assert.NotEqual(-1, keys[c]);
        // b and c are of the same kind, so both keys become -1. The change shows in keys because
        // it is the live array.
        llk.Btn_TriggerClick(b);
        Assert.Equal(-1, keys[b]);
        Assert.Equal(-1, keys[c]);
    }

    /// <summary>
    /// A symbol's position in this array is the key index that Btn_TriggerClick takes. Sequence
    /// maps each shown text back to that index, and gives -1 for any text not in the list.
    /// </summary>
    static readonly string[] s_Symbols = { "↑", "→", "↓", "←", "Y", "B", "A", "X" };

    static Pop4GameBox GameBoxWithCoin()
    {
        Play.StartMission<Mission4>(2);
        var box = Pop<Pop4GameBox>("Pop4GameBox", p =>
        {
            p.m_OpreationName = "OpenM4GameBox";
            p.m_Triggers = Parts<Image>(p, "Key", 8);
            p.m_Texts = Parts<Text>(p, "Symbol", 8);
        });
        // Using the coin starts the blinking. The tests expect the keys to be locked while it
        // plays.
        Use("M4Coin");
        box.Btn_SetCoin();
        return box;
    }

    /// <summary>The blinking sequence as the player reads it.</summary>
    static int[] Sequence(Pop4GameBox box) { return box.m_Texts.Select(t => System.Array.IndexOf(s_Symbols, t.text)).ToArray(); }

    [Fact]
    public void MemoryBoxBlinksItsSequenceAfterTheCoinAndOpensWhenItIsRepeated()
    {
        Play.Reset();
        var box = GameBoxWithCoin();
        // The coin is used up: its flag is saved and it leaves the bag.
        Assert.True(Saved("M4UseM4Coin"));
        Assert.False(Play.Bag.HasItem("M4Coin"));
        int[] sequence = Sequence(box);
        Assert.DoesNotContain(-1, sequence);
        // The keys stay locked after 2 seconds and take touches after 4, once the blinking is
        // over.
        Assert.False(box.m_Triggers[0].raycastTarget);
        Play.Run(2);
        Assert.False(box.m_Triggers[0].raycastTarget);
        Play.Run(2);
        Assert.True(box.m_Triggers[0].raycastTarget);
        foreach (int key in sequence) box.Btn_TriggerClick(key);
        Assert.True(Saved("OpenM4GameBox"));
        Assert.All(box.m_Triggers, t => Assert.False(t.raycastTarget));
    }

    [Fact]
    public void MemoryBoxLocksOnAWrongSequenceUntilANewCoin()
    {
        Play.Reset();
        var box = GameBoxWithCoin();
        Play.Run(4);
        int[] sequence = Sequence(box);
        // The first seven keys are right. The eighth is moved on by one modulo 8, for example 7
        // becomes 0, so it always differs from the expected key.
        for (int i = 0; i < 7; i++) box.Btn_TriggerClick(sequence[i]);
        box.Btn_TriggerClick((sequence[7] + 1) % 8);
        Assert.False(Saved("OpenM4GameBox"));
        Play.Run(0.1f);
        // Shortly after the wrong key, the first symbol is expected to be tinted red.
        Assert.True(box.m_Texts[0].color.r > 0.5f);
        Play.Run(4);
        // After the wrong sequence the keys stay locked until a new coin is used.
        Assert.All(box.m_Triggers, t => Assert.False(t.raycastTarget));
        Use("M4Coin");
        box.Btn_SetCoin();
        Play.Run(4);
        // The sequence is read again because the new coin's blinking may differ from the first.
        foreach (int key in Sequence(box)) box.Btn_TriggerClick(key);
        Assert.True(Saved("OpenM4GameBox"));
    }

    [Fact]
    public void PuppetLockOpensWhenOrderAndHeightsMatchTheKeys()
    {
        Play.Reset();
        Play.StartMission<Mission5>(4);
        var puppet = Pop<Pop5Puppet>("Pop5Puppet", p =>
        {
            p.m_OpreationName = "OpenM5Puppet";
            // These are the target arrangement of toys and the target heights that the lock
            // compares against.
            p.m_OrderKey = new[] { 2, 0, 1, 3 };
            p.m_HeightKey = new[] { 3, 1, 3, 0 };
            p.m_LineTrans = Parts<RectTransform>(p, "Line", 4);
            // Each toy is a child of its line, so a swap can be seen as a change of parent.
            p.m_ToyTrans = Enumerable.Range(0, 4).Select(i => Play.Part<Image>(p.m_LineTrans[i], "Toy" + i).rectTransform).ToArray();
        });
        puppet.Btn_DownClick(1);
        puppet.Btn_DownClick(1);
        puppet.Btn_DownClick(3);
        Play.Run();
        Assert.Equal(50, puppet.m_LineTrans[1].sizeDelta.y);
        Assert.False(Saved("OpenM5Puppet"));
        // The first touch selects toy 0 and turns it grey.
        puppet.Btn_TriggerClick(0);
        Assert.Equal(Color.grey, puppet.m_ToyTrans[0].GetComponent<Image>().color);
        puppet.Btn_TriggerClick(2);
        Assert.Same(puppet.m_LineTrans[0], puppet.m_ToyTrans[2].parent);
        Assert.Same(puppet.m_LineTrans[2], puppet.m_ToyTrans[0].parent);
        Assert.False(Saved("OpenM5Puppet"));
        puppet.Btn_TriggerClick(1);
        puppet.Btn_TriggerClick(2);
        Assert.True(Saved("OpenM5Puppet"));
    }

    static Pop2Seesaw Seesaw()
    {
        return Pop<Pop2Seesaw>("Pop2Seesaw", p =>
        {
            p.m_TriggerImages = Parts<Image>(p, "Side", 2);
            p.m_PlateImages = Parts<Image>(p, "Plate", 4);
            p.m_HorizontalTrans = Parts<RectTransform>(p, "Horizontal", 2);
            p.m_SeesawTrans = Play.Part<RectTransform>(p, "Seesaw");
            p.m_PointerTrans = Play.Part<RectTransform>(p, "Pointer");
        });
    }

    /// <summary>
    /// Gives the plate from the bag and selects it, then places it on side 0 or side 1.
    /// </summary>
    static void SetPlate(Pop2Seesaw seesaw, int plate, int side) { Use("M2Plate" + plate); seesaw.Btn_SetPlate(side); }

    /// <summary>What a restart does for the open mission: its save file read again, its scene made anew.</summary>
    static Pop2Seesaw SeesawAfterRestart()
    {
        // Reads the saved operations again, then builds a fresh pop whose Init restores the plates
        // from them.
        GameDataManager.GetMissionDatas(GameDataManager.LastMission);
        return Seesaw();
    }

    [Fact]
    public void SeesawBalancedGivesTheKeyAndIsRestoredAfterARestart()
    {
        Play.Reset();
        Play.StartMission<Mission2>(1);
        var seesaw = Seesaw();
        // Plates 0 and 3 go on side 0 and plates 1 and 2 on side 1. The key is withheld until the
        // fourth plate balances the seesaw.
        SetPlate(seesaw, 0, 0);
        SetPlate(seesaw, 1, 1);
        SetPlate(seesaw, 3, 0);
        Assert.False(Play.Bag.HasItem("M2Key"));
        SetPlate(seesaw, 2, 1);
        Assert.True(Play.Bag.HasItem("M2Key"));
        Assert.True(Saved("OpenM2Seesaw"));
        // A plate placed on a side is parented under that side's holder.
        Assert.Same(seesaw.m_HorizontalTrans[0], seesaw.m_PlateImages[3].transform.parent);
        Assert.All(seesaw.m_PlateImages, t => Assert.False(t.raycastTarget));
        // After the restart, every plate is back on its side and the sides no longer take touches.
        var again = SeesawAfterRestart();
        Assert.Same(again.m_HorizontalTrans[1], again.m_PlateImages[2].transform.parent);
        Assert.Same(again.m_HorizontalTrans[0], again.m_PlateImages[0].transform.parent);
        Assert.All(again.m_TriggerImages, t => Assert.False(t.raycastTarget));
    }

    [Fact]
    public void SeesawTakesOnlyPlatesAndARemovedPlateStaysOffAfterARestart()
    {
        Play.Reset();
        Play.StartMission<Mission2>(1);
        var seesaw = Seesaw();
        Use("M2Key");
        // The key is not a plate, so the seesaw leaves it selected in the bag.
        seesaw.Btn_SetPlate(0);
        Assert.True(Play.Bag.IsSelect("M2Key"));
        SetPlate(seesaw, 0, 0);
        SetPlate(seesaw, 1, 1);
        Play.Run();
        // eulerAngles.z lies between 0 and 360, so values above 180 are shifted to a signed angle;
        // for example 356 becomes -4. Plate 0 on side 0 and plate 1 on side 1 should tilt the
        // seesaw to -4 degrees.
        Assert.Equal(-4, seesaw.m_SeesawTrans.eulerAngles.z > 180 ? seesaw.m_SeesawTrans.eulerAngles.z - 360 : seesaw.m_SeesawTrans.eulerAngles.z, 3);
        // Taking plate 1 back returns it to the bag and parents its image to the pop again.
        seesaw.Btn_GetPlate(1);
        Play.Run();
        Assert.True(Play.Bag.HasItem("M2Plate1"));
        Assert.Same(seesaw.transform, seesaw.m_PlateImages[1].transform.parent);
        Assert.False(Saved("OpenM2Seesaw"));
        // After the restart, plate 0 is still on side 0 and the removed plate 1 stays off.
        var again = SeesawAfterRestart();
        Assert.Same(again.m_HorizontalTrans[0], again.m_PlateImages[0].transform.parent);
        Assert.Same(again.transform, again.m_PlateImages[1].transform.parent);
    }

    [Fact]
    public void StarPatternCompletesOnlyOnExactlyTheFirstSevenStars()
    {
        Play.Reset();
        var mission = Play.StartMission<Mission4>(2);
        // Eleven star triggers are made here and hidden. The axe image is hidden and its trigger
        // made untouchable, so the checks below show what the pattern turns on.
        mission.m_StarTriggers = Parts<Image>(mission, "Star", 11);
        foreach (var star in mission.m_StarTriggers) star.InVisiable();
        mission.m_EdgeAxeImage.InVisiable();
        mission.m_EdgeAxeTrigger.InVisiable(false);
        // Star 7 first, then stars 0 to 6, gives eight stars and no completion. The second touch
        // on star 7 leaves exactly stars 0 to 6, as the final alpha checks of stars 6 and 7 show.
        mission.Btn_StarClick(7);
        for (int i = 0; i < 7; i++) mission.Btn_StarClick(i);
        Assert.False(Saved("CompleteM4Stars"));
        mission.Btn_StarClick(7);
        Assert.True(Saved("CompleteM4Stars"));
        Assert.All(mission.m_StarTriggers, t => Assert.False(t.raycastTarget));
        Assert.Equal(1, mission.m_EdgeAxeImage.color.a);
        Assert.True(mission.m_EdgeAxeTrigger.raycastTarget);
        Play.Run();
        Assert.Equal(1, mission.m_StarTriggers[6].color.a);
        Assert.Equal(0, mission.m_StarTriggers[7].color.a);
    }

    /// <summary>A drag as the event system sends it: begin, moves with their deltas, end.</summary>
    static void Drag(DragBase target, float dx, float dy, int steps = 2)
    {
        // Begins and ends with a zero delta and splits the move into equal steps. For example, dx
        // 95 over 2 steps sends 47.5 twice, so the deltas add up to the whole move.
        target.OnBeginDrag(Play.Drag(0, 0));
        for (int i = 0; i < steps; i++) target.OnDrag(Play.Drag(dx / steps, dy / steps));
        target.OnEndDrag(Play.Drag(0, 0));
    }

    static LockJigsawBase Jigsaw()
    {
        return Pop<LockJigsawBase>("PopJigsaw", p =>
        {
            p.m_OpreationName = "OpenJigsaw";
            // Each piece starts at the origin of its pop. The two target regions are (100, 0) and
            // (-100, 50).
            p.m_Parts = new[] { new Vector2(100, 0), new Vector2(-100, 50) }.Select((region, i) =>
            {
                var part = Play.Part<Image>(p, "Piece" + i).gameObject.AddComponent<JigsawPart>();
                part.m_Controller = p;
                part.m_RegionPos = region;
                return part;
            }).ToArray();
        });
    }

    [Fact]
    public void JigsawPiecesSnapWithinTheirMistakeAndAllCompleteOpenTheLock()
    {
        Play.Reset();
        Play.StartMission<Mission3>(3);
        var jigsaw = Jigsaw();
        JigsawPart piece = jigsaw.m_Parts[0], other = jigsaw.m_Parts[1];
        // Dropping at (95, 6) is off by (5, 6) from (100, 0), so the piece snaps; the 0.2-second
        // run lets it settle exactly on the target.
        Drag(piece, 95, 6);
        Play.Run(0.2f);
        Assert.True(piece.m_Complete);
        Assert.Equal(new Vector2(100, 0), piece.m_Trigger.rectTransform.anchoredPosition);
        Assert.False(piece.m_Trigger.raycastTarget);
        Assert.False(Saved("OpenJigsaw"));
        // Dropping at (-85, 60) is off by (15, 10) from (-100, 50), so it misses.
        Drag(other, -85, 60);
        Assert.False(other.m_Complete);
        // The second drag adds up to (-95, 58), off by (5, 8), which snaps. Both pieces are then
        // complete and the lock opens.
        Drag(other, -10, -2);
        Assert.True(other.m_Complete);
        Assert.True(Saved("OpenJigsaw"));
    }

    [Fact]
    public void AJigsawMissStaysWhereDroppedAndPiecesAreRestoredAfterARestart()
    {
        Play.Reset();
        Play.StartMission<Mission3>(3);
        var jigsaw = Jigsaw();
        // Dropping at (92, -7), off by (8, 7), completes piece 0. Dropping at (-60, 30) misses,
        // and piece 1 stays where it was dropped.
        Drag(jigsaw.m_Parts[0], 92, -7);
        Drag(jigsaw.m_Parts[1], -60, 30);
        Play.Run();
        Assert.False(jigsaw.m_Parts[1].m_Complete);
        Assert.Equal(new Vector2(-60, 30), jigsaw.m_Parts[1].m_Trigger.rectTransform.anchoredPosition);
        // After reading the saves again, the new pop is expected to put both pieces back at their
        // saved positions. Piece 0 stays complete and fixed at (92, -7); piece 1 can still be
        // dragged.
        GameDataManager.GetMissionDatas(GameDataManager.LastMission);
        var again = Jigsaw();
        Assert.True(again.m_Parts[0].m_Complete);
        Assert.Equal(new Vector2(92, -7), again.m_Parts[0].m_Trigger.rectTransform.anchoredPosition);
        Assert.False(again.m_Parts[0].m_Trigger.raycastTarget);
        Assert.Equal(new Vector2(-60, 30), again.m_Parts[1].m_Trigger.rectTransform.anchoredPosition);
        Assert.True(again.m_Parts[1].m_Trigger.raycastTarget);
    }

    static LockHanoiTowerBase Hanoi()
    {
        Play.StartMission<Mission3>(3);
        return Pop<LockHanoiTowerBase>("PopHanoi", p =>
        {
            p.m_OpreationName = "OpenHanoi";
            p.m_Cols = Parts<RectTransform>(p, "Col", 3);
            // Columns are placed at x -200, 0 and 200.
            for (int i = 0; i < 3; i++) p.m_Cols[i].anchoredPosition = new Vector2(200 * i - 200, 0);
            // All discs start on column 0. Disc size is 1 to 3, stored at index size - 1, and
            // m_Key holds the size.
            p.m_Parts = Enumerable.Range(1, 3).Select(size =>
            {
                var disc = Play.Part<Image>(p.m_Cols[0], "Disc" + size).gameObject.AddComponent<HanoiTowerPart>();
                disc.gameObject.AddComponent<LayoutElement>();
                disc.m_Key = size;
                disc.m_Lock = p;
                return disc;
            }).ToArray();
        });
    }

    /// <summary>Drags the disc of that size over that column and drops it.</summary>
    static void Move(LockHanoiTowerBase tower, int size, int col)
    {
        // Moves the disc horizontally by the difference in world x between the disc and the
        // column, and lifts it by 40.
        var disc = tower.m_Parts[size - 1];
        Drag(disc, tower.m_Cols[col].position.x - disc.transform.position.x, 40);
    }

    static bool Draggable(HanoiTowerPart disc) { return disc.GetComponent<Image>().raycastTarget; }

    [Fact]
    public void HanoiTowerMovedWholeToTheLastColumnOpensTheLock()
    {
        Play.Reset();
        var tower = Hanoi();
        // Only the top disc, size 1, can be dragged at the start.
        Assert.True(Draggable(tower.m_Parts[0]));
        Assert.False(Draggable(tower.m_Parts[1]));
        // These are the first six of the seven moves that carry three discs from column 0 to
        // column 2. The seventh is held back to check that the lock opens only then.
        foreach (var move in new[] { (1, 2), (2, 1), (1, 1), (3, 2), (1, 0), (2, 2) })
            Move(tower, move.Item1, move.Item2);
        Assert.Equal(2, tower.m_Parts[2].m_ColIndex);
        Assert.Same(tower.m_Cols[2], tower.m_Parts[1].transform.parent);
        Assert.False(Saved("OpenHanoi"));
        Move(tower, 1, 2);
        Assert.True(Saved("OpenHanoi"));
        // The smallest disc ends as column 2's first child, and no disc can be dragged any more.
        Assert.Equal(0, tower.m_Parts[0].transform.GetSiblingIndex());
        Assert.All(tower.m_Parts, d => Assert.False(Draggable(d)));
    }

    [Fact]
    public void HanoiTowerKeepsALargerDiscOffASmallerOne()
    {
        Play.Reset();
        var tower = Hanoi();
        Move(tower, 1, 2);
        Assert.True(Draggable(tower.m_Parts[1]));
        // Disc 2 may not go onto disc 1. It stays on column 0, back in the layout with
        // ignoreLayout false.
        Move(tower, 2, 2);
        Assert.Equal(0, tower.m_Parts[1].m_ColIndex);
        Assert.Same(tower.m_Cols[0], tower.m_Parts[1].transform.parent);
        Assert.False(tower.m_Parts[1].GetComponent<LayoutElement>().ignoreLayout);
        // Dropping disc 1 on its own column again leaves it there.
        Move(tower, 1, 2);
        Assert.Equal(2, tower.m_Parts[0].m_ColIndex);
        // Disc 2 may go onto the empty column 1.
        Move(tower, 2, 1);
        Assert.Equal(1, tower.m_Parts[1].m_ColIndex);
    }

    static RockerPart Rocker()
    {
        Play.StartMission<Mission3>(3);
        var lockRocker = Pop<LockRockerBase>("PopRocker", p =>
        {
            p.m_OpreationName = "OpenRocker";
            p.m_Key = new[] { 5, 2, 1 };
            p.m_Rockers = new[] { Play.Part<Image>(p, "Rocker").gameObject.AddComponent<RockerPart>() };
            p.m_Rockers[0].m_Lock = p;
        });
        return lockRocker.m_Rockers[0];
    }

    static Vector2 At(RockerPart rocker) { return rocker.GetComponent<RectTransform>().anchoredPosition; }

    [Fact]
    public void RockerMovesOneCellADragAndTheKeySequenceOpensTheLock()
    {
        Play.Reset();
        // The rocker starts at (0, 0), in column 1 and row 1.
        var rocker = Rocker();
        // Even a long drag of 300 moves it one cell, 100 to the right, into column 2.
        Drag(rocker, 300, 20);
        Play.Run(0.5f);
        Assert.Equal(new Vector2(100, 0), At(rocker));
        Assert.Equal(2, rocker.m_NowColIndex);
        Assert.True(rocker.GetComponent<Image>().raycastTarget);
        Drag(rocker, 0, 60);
        Play.Run(0.5f);
        Drag(rocker, -60, 0);
        // The flag is not saved until the run finishes the last move. The moves right, up and left
        // match the key, leaving the rocker at (0, 100) and untouchable.
        Assert.False(Saved("OpenRocker"));
        Play.Run(0.5f);
        Assert.Equal(new Vector2(0, 100), At(rocker));
        Assert.True(Saved("OpenRocker"));
        Assert.False(rocker.GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void RockerShortDragSettlesBackAndAWrongSequenceResetsIt()
    {
        Play.Reset();
        var rocker = Rocker();
        // A drag of 10 is too short and settles back at the origin.
        Drag(rocker, 10, 0);
        Play.Run(0.5f);
        Assert.Equal(Vector2.zero, At(rocker));
        // Left, down and up do not match the key, and the rocker is back at the origin in row 1,
        // still draggable.
        foreach (var move in new[] { (-60, 0), (0, -60), (0, 60) }) { Drag(rocker, move.Item1, move.Item2); Play.Run(0.5f); }
        Assert.Equal(Vector2.zero, At(rocker));
        Assert.Equal(1, rocker.m_NowRowIndex);
        Assert.True(rocker.GetComponent<Image>().raycastTarget);
        Assert.False(Saved("OpenRocker"));
        // Right, up and left, the same sequence as in the test above, open the lock even after the
        // failed try.
        foreach (var move in new[] { (60, 0), (0, 60), (-60, 0) }) { Drag(rocker, move.Item1, move.Item2); Play.Run(0.5f); }
        Assert.True(Saved("OpenRocker"));
    }

    [Fact]
    public void TheBroomCarriesTheKnifeOnceItReachesIt()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var knife = Play.Add<Image>("Knife").rectTransform;
        knife.anchoredPosition = new Vector2(100, -80);
        var broom = Play.Add<Image>("Broom").gameObject.AddComponent<DragBroom>();
        broom.m_KnifeTrans = knife;
        // A short run before the drags lets the new objects start.
        Play.Run(0.1f);
        // A drag down by 40 is expected to show the broom fully opaque after the run.
        Drag(broom, 0, -40);
        Play.Run();
        Assert.Equal(1, broom.GetComponent<Image>().color.a);
        // The broom is now at (90, -70), near the knife at (100, -80). The knife then follows the
        // broom's position.
        Drag(broom, 90, -30);
        Assert.Equal(new Vector2(90, -70), knife.anchoredPosition);
        // Together the two moves take the broom to (40, -50), and the knife goes with it. After
        // the run the broom fades to alpha 0.
        Drag(broom, -50, 20);
        Assert.Equal(new Vector2(40, -50), knife.anchoredPosition);
        Play.Run();
        Assert.Equal(0, broom.GetComponent<Image>().color.a);
    }

    [Fact]
    public void TheMagnifierDragIsClampedAndMovesTheBigPictureAgainstIt()
    {
        Play.Reset();
        Play.StartMission<Mission3>(3);
        var lens = Play.Add<MagnifierBase>("Magnifier");
        lens.m_MaskTrans = Play.Part<RectTransform>(lens, "Mask");
        lens.m_BigPicTrans = Play.Part<RectTransform>(lens.m_MaskTrans, "BigPic");
        lens.m_MaskTrans.sizeDelta = new Vector2(200, 200);
        lens.m_BigPicTrans.sizeDelta = new Vector2(1000, 600);
        // The mask is 200 by 200 and the big picture 1000 by 600, with a pixel rate of 2.
        lens.m_PixelRate = new Vector2(2, 2);
        Play.Run(0.1f);
        // The drag to (300, -50) is clamped at x 200. The mask moves with the lens, and the big
        // picture moves the opposite way at twice the rate: -2 × (200, -50) = (-400, 100).
        Drag(lens, 300, -50);
        Assert.Equal(new Vector2(200, -50), lens.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(200, -50), lens.m_MaskTrans.anchoredPosition);
        Assert.Equal(new Vector2(-400, 100), lens.m_BigPicTrans.anchoredPosition);
        // From (200, -50), the drag would reach (100, -250), but y is clamped at -100.
        Drag(lens, -100, -200);
        Assert.Equal(new Vector2(100, -100), lens.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void TheTurnipCutWithTheKnifeGivesASliceAndThePopIsRemoved()
    {
        Play.Reset();
        var mission = Play.StartMission<Mission1>(0);
        Use("M1Turnip");
        // Using the turnip item is expected to bring up a pop named M1Turnip under the mission.
        var turnip = mission.transform.Find("M1Turnip").GetComponent<M1Turnip>();
        Assert.True(turnip.gameObject.activeSelf);
        // Without the knife, touching the turnip cuts nothing.
        turnip.Btn_TurnipClick();
        Assert.False(Saved("CutM1Turnip"));
        Use("M1Knife");
        turnip.Btn_TurnipClick();
        Play.Run();
        Assert.True(Saved("CutM1Turnip"));
        Assert.True(Play.Bag.HasItem("M1TurnipSlice"));
        Assert.True(Play.Bag.HasItem("M1Knife"));
        // The knife stays in the bag and the slice is added. Unity's == reports a destroyed object
        // as null, so this shows the pop was destroyed.
        Assert.True(turnip == null);
        Play.Select("M1Turnip");
        // Selecting the turnip item again makes a new pop instead of the destroyed one.
        Assert.NotSame(turnip, mission.transform.Find("M1Turnip").GetComponent<M1Turnip>());
    }

    [Fact]
    public void TheMouseTrapRevealsTheKeyAndTheKeyGoesToTheBag()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var hole = Pop<Pop1MouseHole>("Pop1MouseHole", p =>
        {
            p.m_SetTrigger = Play.Part<Image>(p, "SetTrigger");
            p.m_SetMouseTripImage = Play.Part<Image>(p, "Trap");
            p.m_BrandImage = Play.Part<Image>(p, "Brand");
            p.m_KeyImage = Play.Part<Image>(p, "Key");
            p.m_KeyImage.InVisiable(false);
        });
        // Without the trap selected, only the hint is shown.
        hole.Btn_SetMouseTrip();
        Assert.Equal("A mouse hole. I need something to catch the mouse.", Top);
        Use("M1MouseTrap");
        hole.Btn_SetMouseTrip();
        Assert.True(Saved("SetM1MouseTrap"));
        Assert.False(Play.Bag.HasItem("M1MouseTrap"));
        Assert.False(hole.m_SetTrigger.raycastTarget);
        Assert.Equal("21", Chat());
        // Closing the pop after the trap is set reveals the key and lets it be touched.
        hole.Btn_Close();
        Assert.Equal(1, hole.m_KeyImage.color.a);
        Assert.True(hole.m_KeyImage.raycastTarget);
        hole.Btn_Open();
        // Taking the key puts it in the bag, saves its flag and fades the key out.
        hole.Btn_GetKey();
        Play.Run();
        Assert.True(Play.Bag.HasItem("M1Key"));
        Assert.True(Saved("GetM1Key"));
        Assert.Equal(0, hole.m_KeyImage.color.a);
    }

    [Fact]
    public void TheBroomGoesUnderTheBedOnlyFromTheBag()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var bed = Pop<Pop1BedDown>("Pop1BedDown", p =>
        {
            p.m_Trigger = Play.Part<Image>(p, "Trigger");
            p.m_BroomTrans = Play.Part<RectTransform>(p, "Broom");
        });
        // Without the broom selected, only the hint is shown.
        bed.Btn_SetBroom();
        Assert.Equal("I can't reach it.", Top);
        Use("M1Broom");
        bed.Btn_SetBroom();
        Play.Run();
        Assert.True(Saved("SetM1Broom"));
        Assert.False(Play.Bag.HasItem("M1Broom"));
        // After the run the broom has slid to y -45, and the trigger no longer takes touches.
        Assert.Equal(-45, bed.m_BroomTrans.anchoredPosition.y);
        Assert.False(bed.m_Trigger.raycastTarget);
    }

    [Fact]
    public void TheInsectWallLoopsOnlyWhileOpen()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var wall = Pop<Pop1InserctWall>("Pop1InserctWall", p => p.m_InserctTrans = Parts<RectTransform>(p, "Insect", 4));
        Play.Run(0.5f);
        // Insect 1 is at x 37.5 after half a second of looping.
        Assert.Equal(37.5f, wall.m_InserctTrans[1].anchoredPosition.x, 1);
        // Closing the pop freezes the loop, so the position is unchanged after another half
        // second.
        wall.Btn_Close();
        Play.Run(0.5f);
        Assert.Equal(37.5f, wall.m_InserctTrans[1].anchoredPosition.x, 1);
        // Reopening resumes the loop, and a quarter second later insect 1 is between x 40 and 50.
        wall.Btn_Open();
        Play.Run(0.25f);
        Assert.InRange(wall.m_InserctTrans[1].anchoredPosition.x, 40, 50);
    }

    /// <summary>A click starts the walk, a click while it plays is ignored, a click after it ends replays it.</summary>
    static void Replays(System.Action click, RectTransform spider, float t)
    {
        // After the first click and t seconds, the spider has left the origin.
        click();
        Play.Run(t);
        Vector2 walking = spider.anchoredPosition;
        Assert.NotEqual(Vector2.zero, walking);
        // A click while the walk plays leaves the spider where it is.
        click();
        Assert.Equal(walking, spider.anchoredPosition);
        // Seven seconds is enough for the walk to go on and end, so the spider has moved again.
        Play.Run(7);
        Assert.NotEqual(walking, spider.anchoredPosition);
        // A click after the end replays from the start, and after the same t it reaches the same
        // point to within two decimals.
        click();
        Play.Run(t);
        Assert.Equal(walking.x, spider.anchoredPosition.x, 2);
        Assert.Equal(walking.y, spider.anchoredPosition.y, 2);
    }

    [Fact]
    public void TheSpidersReplayTheirWalkOnlyWhenItIsOver()
    {
        Play.Reset();
        Play.StartMission<Mission5>(4);
        // For the first two spiders the rotated transform is the spider itself. The third sets
        // only m_SpiderTrans.
        var s1 = Pop<Pop5Spider1>("Pop5Spider1", p => { p.m_SpiderTrans = Play.Part<RectTransform>(p, "Spider"); p.m_RotateTrans = p.m_SpiderTrans; });
        Replays(s1.Btn_SpiderClick, s1.m_SpiderTrans, 0.2f);
        var s2 = Pop<Pop5Spider2>("Pop5Spider2", p => { p.m_SpiderTrans = Play.Part<RectTransform>(p, "Spider"); p.m_RotateTrans = p.m_SpiderTrans; });
        // The second spider is checked at 3.2 seconds into its walk, the others at 0.2.
        Replays(s2.Btn_SpiderClick, s2.m_SpiderTrans, 3.2f);
        var s3 = Pop<Pop5Spider3>("Pop5Spider3", p => p.m_SpiderTrans = Play.Part<RectTransform>(p, "Spider"));
        Replays(s3.Btn_SpiderClick, s3.m_SpiderTrans, 0.2f);
    }
}
