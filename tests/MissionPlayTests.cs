/*
 * Drives whole missions of the game through the shared Play helper and the game's singletons, then
 * checks the shown windows, the top hint text, the bag and the saved operation and setting data.
 * Each test begins with Play.Reset, and most then start a mission with Play.StartMission, giving
 * the mission class and its index. The small static helpers read the current mission, test
 * visibility, query the bag, build scene operations and read chats and save files for the tests.
 * The tests share the "Game" collection, so xUnit runs them one after another, which matters
 * because the singletons and the files under persistentDataPath are shared state. Tests that
 * change a prefab or the chat table undo that in a finally block, so later tests see them
 * unchanged.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a mission: the start, rooms and close-ups, the bag, scene operations, the missions' own
/// handlers, moving between missions, chats, cut-scenes and the saves.</summary>
[Collection("Game")]
public class MissionPlayTests
{
    /// <summary>
    /// The mission MissionManager holds as current; it is null on the title screen, as the home and
    /// ending tests assert.
    /// </summary>
    static MissionBase Now { get { return MissionManager.Instance.m_MissionNow; } }

    /// <summary>
    /// Uses activeInHierarchy rather than activeSelf, so a component under a hidden parent also
    /// counts as hidden.
    /// </summary>
    static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

    static bool InBag(string item) { return Play.Bag.HasItem(item); }

    /// <summary>
    /// Returns an empty string while the hint object is inactive, so text left over from an earlier
    /// hint is not read as the current one.
    /// </summary>
    static string TopHint { get { return UIRoot.Instance.m_TopText.gameObject.activeSelf ? UIRoot.Instance.m_TopText.text : ""; } }

    /// <summary>A scene operation in the open mission with its name (and item rules) as the scene sets them.</summary>
    static T Op<T>(string name, string needItem = null, string hintId = null, Component scene = null) where T : OperationBase
    {
        // Without a scene the operation is added through Play.Add; with one it is made as a part
        // named after the operation inside that scene, so missions made from the scene hold it and
        // the replay test can find it by name.
        T op = scene == null ? Play.Add<T>(name) : Play.Part<T>(scene, name);
        op.m_OperationName = name;
        op.m_NeedItemName = needItem;
        op.m_FloatingTextId = hintId;
        // Every operation made here uses up its needed item; the bag test relies on this when
        // SetM4Lever takes M4Handle out of the bag.
        op.m_ItemDestroy = true;
        // The scene's serialized lists are empty, not null.
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType.IsArray && f.GetValue(op) == null) f.SetValue(op, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
        return op;
    }

    /// <summary>
    /// Makes count Image parts under owner, named name0, name1 and so on; Images(curtain, 1) gives
    /// the single child RemoveM5Curtain/Image0 that the replay test later finds by path.
    /// </summary>
    static Image[] Images(Component owner, int count, string name = "Image")
    {
        var images = new Image[count];
        for (int i = 0; i < count; i++) images[i] = Play.Part<Image>(owner, name + i);
        return images;
    }

    /// <summary>Reads the open chat to its end, a tap after each line is typed; the lines read.</summary>
    static string ReadChat()
    {
        // If the chat window is absent or already hidden, the loop does not run and an empty
        // string is returned.
        var chat = Play.Window<Window_Chat>(WindowName.Window_Chat);
        string lines = "";
        while (chat != null && Shown(chat))
        {
            // Three seconds of frames let the line finish typing, so the whole line is read rather
            // than a prefix; a tap on a line that is still typing only completes it, as the chat
            // test shows.
            Play.Run(3);
            // Each line ends in a bar, so two lines read as "A|B|" and the tests compare whole
            // transcripts.
            lines += chat.m_ContentText.text + "|";
            // The tap after the last line closes the chat and ends the loop, but a finish callback
            // that opens another chat keeps the window shown, so one call can read chained chats.
            chat.Btn_ContentClick();
        }
        return lines;
    }

    /// <summary>
    /// Reads a save file by name from persistentDataPath, for example Mission1 or Mission4Bag.
    /// </summary>
    static string File(string name) { return System.IO.File.ReadAllText(Path.Combine(Application.persistentDataPath, name)); }

    /// <summary>A copy of the saves as they stand now, for the host to start over.</summary>
    static string CopySaves(string name)
    {
        // The copies go under GameFixture.DataPath/name; the true argument overwrites existing
        // files, so copying twice to the same name does not throw.
        string to = Path.Combine(GameFixture.DataPath, name);
        Directory.CreateDirectory(to);
        // Only the top-level files are copied; subfolders of persistentDataPath are left out.
        foreach (string file in Directory.GetFiles(Application.persistentDataPath))
            System.IO.File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        return to;
    }

    /// <summary>
    /// A new player's first open goes straight into Mission1. Once Mission1Finish is saved, the
    /// same button opens the chapter panel instead, and a chapter starts only after its unlock
    /// setting is saved.
    /// </summary>
    [Fact]
    public void TheTitleStartsTheFirstMissionOrAnUnlockedOneAfterTheLogin()
    {
        Play.Reset();
        // A fresh copy of the title prefab is made only to read its lock image and is then
        // destroyed; the title in use is Play.Start.
        var title = UnityEngine.Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "Window_Start"));
        Assert.False(title.GetComponent<Window_Start>().m_MissionLock.enabled); // a new title selects a played, unlocked chapter
        UnityEngine.Object.Destroy(title);
        // The flag is cleared here so that the later assertion shows starting the mission set it
        // again.
        EVVANORApp.Instance.StartNetWorkCheck = false;
        Play.Start.Btn_OpenMissionPanel();
        // The mission is not made inside the button call; it appears only after Play.Run lets
        // frames pass.
        Assert.Null(Now);
        Play.Run();
        Assert.IsType<Mission1>(Now);
        Assert.Contains("checkState -> 1040", Play.Log);
        Assert.True(Shown(Play.Bag) && Shown(Play.Common) && !Shown(Play.Start));
        Assert.True(EVVANORApp.Instance.StartNetWorkCheck);

        GameManager.Instance.BackToStart();
        // With Mission1Finish saved, the start button opens the chapter panel instead of entering
        // a mission.
        GameDataManager.SaveSetting("Mission1Finish", "1");
        Play.Start.Btn_OpenMissionPanel();
        Assert.True(Play.Start.m_MissionSelectPanel.activeSelf);
        // RefreshMission(0) followed by Btn_MissionNext(1) moves the panel from the first chapter
        // to the second.
        Play.Start.RefreshMission(0);
        Play.Start.Btn_MissionNext(1);
        // The second chapter's unlock is read from the "Mission1" setting, which is not saved yet,
        // so this click starts nothing.
        Play.Start.Btn_MissionClick();
        Play.Run();
        Assert.Null(Now);
        GameDataManager.SaveSetting("Mission1", "1");
        Play.Start.Btn_MissionClick();
        Play.Run();
        Assert.IsType<Mission2>(Now);
    }

    /// <summary>
    /// Rooms and close-ups are stacked, and a close acts on the top one first. The name of an
    /// opened close-up is written to the Mission1 save file.
    /// </summary>
    [Fact]
    public void RoomsAndCloseUpsOpenAndCloseTopFirstAndAreSaved()
    {
        Play.Reset();
        // Starting from UserLevel 1, opening Panel1Room2 is expected to log SetLevel 2.
        PlayerPrefs.SetInt("UserLevel", 1);
        Mission1 mission = Play.StartMission<Mission1>(0);
        var room2 = Play.Add<PanelBase>("Panel1Room2");
        var room3 = Play.Add<PanelBase>("Panel1Room3");
        // With both dark flags set, opening room3 goes through a darkening step, so the room is
        // not shown until Play.Run lets frames pass.
        room3.m_IsDrakOpenClose = new[] { true, true };
        // The panels start hidden, as in the scene, so that Btn_Open has something to show.
        room2.gameObject.SetActive(false);
        room3.gameObject.SetActive(false);
        room2.Btn_Open();
        Assert.True(Shown(room2));
        Assert.Contains("SetLevel 2", Play.Log);
        room3.Btn_Open();
        Assert.False(Shown(room3));
        Play.Run();
        Assert.True(Shown(room3));
        // The common close button closes only the top panel, room3, and leaves room2 open.
        Play.Common.Btn_PanelClose();
        Play.Run();
        Assert.False(Shown(room3));
        Assert.True(Shown(room2));
        mission.Btn_ClosePanel();
        mission.Btn_ClosePanel();
        Assert.False(Shown(room2));

        var bed = Play.Add<PopBase>("Pop1Bed");
        var hole = Play.Add<PopBase>("Pop1Hole");
        // With m_ShowFg false the hole pop opens without becoming visible, yet its name is still
        // written to the Mission1 save file.
        hole.m_ShowFg = false;
        bed.Btn_Open();
        hole.Btn_Open();
        Assert.True(Shown(bed));
        Assert.False(Shown(hole));
        Assert.Contains("\"Pop1Hole\"", File("Mission1"));
        // The common pop close leaves bed shown here, while bed's own Btn_Close hides it.
        Play.Common.Btn_PopClose();
        Assert.True(Shown(bed));
        bed.Btn_Close();
        Assert.False(Shown(bed));

        // A bag pop set to be deleted is destroyed on close and made anew on the next open.
        Play.Give("M1Turnip");
        Play.Give("M1Knife");
        // Selecting a bag item that has a pop opens that pop under the mission's transform, named
        // after the item.
        Play.Select("M1Turnip");
        M1Turnip turnip = mission.transform.Find("M1Turnip").GetComponent<M1Turnip>();
        Assert.True(Shown(turnip));
        // With the turnip pop open, M1Knife becomes the selected item, and the turnip tap uses it
        // to turn the turnip into M1TurnipSlice.
        Play.Select("M1Knife");
        turnip.Btn_TurnipClick();
        Play.Run();
        // The pop is destroyed, so the Unity object compares equal to null.
        Assert.True(turnip == null && InBag("M1TurnipSlice"));
        Play.Select("M1Turnip");
        // The next select makes a new M1Turnip, a different instance from the destroyed one.
        Assert.NotSame(turnip, mission.transform.Find("M1Turnip").GetComponent<M1Turnip>());

        room2.Btn_Open();
        // BackToStart hides both an open room and the bag pop, but the pop can still be found
        // under the mission's transform.
        GameManager.Instance.BackToStart();
        Assert.False(room2.gameObject.activeSelf || mission.transform.Find("M1Turnip").gameObject.activeSelf);
    }
    /// <summary>
    /// Mission4Bag is a JSON object whose target array lists the items in the order they were given
    /// and is rewritten on each change.
    /// </summary>
    [Fact]
    public void BagItemsArePickedLookedAtCombinedUsedAndDeletedWithTheBagFileFollowing()
    {
        Play.Reset();
        Play.StartMission<Mission4>(2);
        Play.Give("M4Paper1");
        Play.Give("M4Paper2");
        Play.Give("M4Handle");
        Assert.Equal("{\"target\":[\"M4Paper1\",\"M4Paper2\",\"M4Handle\"]}", File("Mission4Bag"));
        Play.Select("M4Paper1");
        Assert.Equal("M4Paper1Big", Play.Bag.m_CSIcon.sprite.name);
        // A tap on the big icon with only M4Paper1 selected combines nothing: both halves stay in
        // the bag and no M4Paper appears.
        Play.Bag.Btn_BigIconClick();
        Assert.True(InBag("M4Paper1") && InBag("M4Paper2") && !InBag("M4Paper"));
        // While M4Paper1's big icon is open, selecting M4Paper2 leaves that icon in place, and the
        // next tap joins the halves into M4Paper, which is then selected and saved as the
        // operation GetM4Paper.
        Play.Select("M4Paper2");
        Assert.Equal("M4Paper1Big", Play.Bag.m_CSIcon.sprite.name);
        Play.Bag.Btn_BigIconClick();
        Assert.True(Play.Bag.IsSelect("M4Paper") && !InBag("M4Paper1") && !InBag("M4Paper2"));
        Assert.True(GameDataManager.GetOpreationData("GetM4Paper"));
        // Selecting the already selected M4Paper clears the selection; selecting it once more
        // shows its own big icon.
        Play.Select("M4Paper");
        Assert.Null(Play.Bag.m_SelectedItem);
        Play.Select("M4Paper");
        Assert.Equal("M4PaperBig", Play.Bag.m_CSIcon.sprite.name);
        Play.Bag.Btn_CloseBig();
        // Closing the big icon hides it and also clears the selection.
        Assert.False(Play.Bag.m_CSIcon.enabled);
        Assert.Null(Play.Bag.m_SelectedItem);

        var handle = Op<GetOrSetItem>("SetM4Lever", "M4Handle", "2064");
        // With M4Paper selected instead of M4Handle the click fails: it shows the hint text and
        // saves nothing.
        Play.Select("M4Paper");
        Play.Click(handle);
        Assert.Equal("The handle is missing.", TopHint);
        Assert.False(GameDataManager.GetOpreationData("SetM4Lever"));
        Play.Select("M4Handle");
        Play.Click(handle);
        Assert.True(GameDataManager.GetOpreationData("SetM4Lever") && !InBag("M4Handle"));
        // Deleting the last item leaves an empty target array in the file rather than removing the
        // array.
        Play.Bag.DeleteItem("M4Paper");
        Assert.Equal("{\"target\":[]}", File("Mission4Bag"));
    }

    /// <summary>
    /// A tap on empty screen makes the click effect opaque within 0.05 s. A click that lands on the
    /// M1Knife slot, which Engine.Click confirms by returning true, leaves the effect's alpha at 0.
    /// </summary>
    [Fact]
    public void ATapOnNothingSpinsTheClickEffectAndATouchOnABagSlotDoesNot()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        Play.Give("M1Knife");
        Image effect = Play.Common.m_ClickEffectTrans.GetComponent<Image>();
        Assert.True(Engine.Click("M1Knife"));
        Play.Run(0.05f);
        Assert.Equal(0, effect.color.a);
        Engine.Tap();
        Play.Run(0.05f);
        Assert.Equal(1, effect.color.a);
    }

    /// <summary>
    /// Operations stored in the Mission5 prefab act on click and are saved. When the mission is
    /// made again they come back in their done state, and a GetSetItem or a rewindable MoveItem
    /// undoes itself on a later click.
    /// </summary>
    [Fact]
    public void SceneOperationsAreSavedAndReplayedWhenTheMissionIsMadeAgain()
    {
        Play.Reset();
        // The operations are in the mission's scene (its prefab), so every mission made from it holds them.
        var scene = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "Mission5").GetComponent<Mission5>();
        // The curtain hides its single image and gives M5Mirrow1 when clicked.
        var curtain = Op<GetOrSetItem>("RemoveM5Curtain", scene: scene);
        curtain.m_HideImages = Images(curtain, 1);
        curtain.m_GetItemName = new[] { "M5Mirrow1" };
        // Both spots share M5Ladder. Spot1 starts holding it (m_FirsetGet) and hides its image
        // when the ladder is taken; spot2 shows its image when the ladder is set there.
        var spot1 = Op<GetSetItem>("GetSetM5Ladder1", "M5Ladder", "2011", scene);
        var spot2 = Op<GetSetItem>("GetSetM5Ladder2", "M5Ladder", "2011", scene);
        spot1.m_ItemName = spot2.m_ItemName = "M5Ladder";
        spot1.m_FirsetGet = true;
        spot1.m_HideImages = Images(spot1, 1);
        spot2.m_ShowImages = Images(spot2, 1);
        var drawer = Op<MoveItem>("MoveM5Drawer", scene: scene);
        drawer.m_CanRewind = true;
        // The drawer's child moves to (0, -100) over 0.5 s and, because m_CanRewind is set, back
        // to its start on the next click.
        drawer.m_MoveInfos = new[] { new MoveInfo { m_Trans = Play.Part<Image>(drawer, "Drawer").rectTransform, m_TargetPos = new Vector2(0, -100), m_Time = 0.5f } };
        // One chapter entry holds the four operations, with an empty lock list beside it.
        scene.m_OperationDatas = new[] { new ChapterOperationDatas { m_ChapterOperationDatas = new OperationBase[] { curtain, spot1, spot2, drawer } } };
        scene.m_ChapterLocks = new[] { new ChapterLocks { m_Locks = new ChapterLock[0] } };
        // The prefab is shared by later tests, so the finally block removes the added operations
        // and empties the lists even when an assertion fails.
        try
        {
            Mission5 mission = Play.StartMission<Mission5>(4);
            // Looks up a child of the live mission by path, so each call reaches the instance made
            // by the latest StartMission.
            T Find<T>(string name) { return mission.transform.Find(name).GetComponent<T>(); }
            Play.Click(Find<GetOrSetItem>("RemoveM5Curtain"));
            Assert.True(InBag("M5Mirrow1") && Find<Image>("RemoveM5Curtain/Image0").color.a == 0);
            Play.Click(Find<GetSetItem>("GetSetM5Ladder2"));
            // Clicking spot2 before the ladder is taken from spot1 only shows the hint.
            Assert.Equal("I can't reach it.", TopHint);
            Play.Click(Find<GetSetItem>("GetSetM5Ladder1"));
            Play.Select("M5Ladder");
            Play.Click(Find<GetSetItem>("GetSetM5Ladder2"));
            // Setting the ladder at spot2 turns on raycasts for m_GetM5Key4 and takes the ladder
            // out of the bag.
            Assert.True(mission.m_GetM5Key4.raycastTarget && !InBag("M5Ladder"));
            Play.Click(Find<MoveItem>("MoveM5Drawer"));
            Assert.Equal(new Vector2(0, -100), Find<RectTransform>("MoveM5Drawer/Drawer").anchoredPosition);

            // A restart: the saved files are read again and the mission is made anew from its scene.
            MissionManager.Instance.ClearAll();
            // The saves for index 4 are read back before the mission is made again.
            GameDataManager.GetMissionDatas(4);
            mission = Play.StartMission<Mission5>(4);
            // The new instance starts with the curtain and spot1 images hidden and the drawer
            // already moved, without any click.
            Assert.Equal(0, Find<Image>("RemoveM5Curtain/Image0").color.a);
            Assert.Equal(0, Find<Image>("GetSetM5Ladder1/Image0").color.a);
            Assert.Equal(new Vector2(0, -100), Find<RectTransform>("MoveM5Drawer/Drawer").anchoredPosition);
            // The ladder now goes the reverse way: it is taken back from spot2 and set at spot1.
            Play.Click(Find<GetSetItem>("GetSetM5Ladder2"));
            Play.Select("M5Ladder");
            // Raycasts are turned off first, so the later assertion shows that setting the ladder
            // at spot1 turns them back on.
            mission.m_GetM5Key3.raycastTarget = false;
            Play.Click(Find<GetSetItem>("GetSetM5Ladder1"));
            Assert.True(mission.m_GetM5Key3.raycastTarget && Find<Image>("GetSetM5Ladder1/Image0").color.a == 1);
            Play.Click(Find<MoveItem>("MoveM5Drawer"));
            // The second click on the rewindable drawer moves it back to its start, Vector2.zero.
            Assert.Equal(Vector2.zero, Find<RectTransform>("MoveM5Drawer/Drawer").anchoredPosition);
        }
        finally
        {
            // The added operation objects are destroyed and both lists emptied, leaving the prefab
            // without the parts this test added.
            foreach (OperationBase op in scene.m_OperationDatas[0].m_ChapterOperationDatas) Object.Destroy(op.gameObject);
            scene.m_OperationDatas = new ChapterOperationDatas[0];
            scene.m_ChapterLocks = new ChapterLocks[0];
        }
    }
    /// <summary>
    /// Mission1's next button shows a hint for each missing step. Once SetM1AllStones is saved, it
    /// moves on to Mission2 and saves Mission1Finish.
    /// </summary>
    [Fact]
    public void Mission1sWayOutHintsUntilTheStonesAreSetThenLeadsOn()
    {
        Play.Reset();
        Mission1 mission = Play.StartMission<Mission1>(0);
        mission.Btn_Next();
        Assert.Equal("We can't leave yet.", TopHint);
        // Having all three stones only changes the hint; the step that matters is setting them in
        // place.
        foreach (string stone in new[] { "Blue", "Green", "Red" }) GameDataManager.SaveOperationData("GetM1Stone" + stone);
        mission.Btn_Next();
        Assert.Equal("Put the three stones in place first.", TopHint);
        GameDataManager.SaveOperationData("SetM1AllStones");
        mission.Btn_Next();
        Assert.IsType<Mission2>(Now);
        Assert.True(GameDataManager.GetSetttingData("Mission1Finish", false));
    }

    [Fact]
    public void Mission3sFishGivesTheKeyAndTheRodNeedsTheMap()
    {
        Play.Reset();
        Mission3 mission = Play.StartMission<Mission3>(3);
        // Frames pass first so that any chat the mission opens on start is up; ReadChat then reads
        // it away.
        Play.Run(3);
        ReadChat();
        // The fish needs M3FishWorm selected. A second tap after that yields M3FishKey and clears
        // SetM3Fish.
        mission.Btn_Fish();
        Assert.False(GameDataManager.GetOpreationData("SetM3Fish"));
        Play.Give("M3FishWorm");
        Play.Select("M3FishWorm");
        mission.Btn_Fish();
        Assert.True(GameDataManager.GetOpreationData("SetM3Fish") && !InBag("M3FishWorm"));
        mission.Btn_Fish();
        Assert.True(InBag("M3FishKey") && GameDataManager.GetOpreationData("GetM3FishKey") && !GameDataManager.GetOpreationData("SetM3Fish"));

        // The beach panel is hidden first, so its showing later proves the rod end opened it.
        mission.m_PanelBeach.gameObject.SetActive(false);
        // Without GetM3Map the rod end only plays a chat, and that chat is not saved as watched:
        // WatchChat11 stays false.
        mission.Btn_RodeEndClick();
        Play.Run();
        Assert.Equal("Without a map we will get lost.|", ReadChat());
        Assert.False(Shown(mission.m_PanelBeach) || GameDataManager.GetOpreationData("WatchChat11"));
        GameDataManager.SaveOperationData("GetM3Map");
        mission.Btn_RodeEndClick();
        Assert.True(Shown(mission.m_PanelBeach));
        Assert.Equal("The map shows the way to the beach.|", ReadChat());
        mission.Btn_OpenDoor();
        Assert.IsType<Mission5>(Now);
    }

    [Fact]
    public void Mission4sSawBucketAndCoinsNeedTheirItems()
    {
        Play.Reset();
        Mission4 mission = Play.StartMission<Mission4>(2);
        mission.m_SawTrans.gameObject.AddComponent<Image>();
        // The saw falls to (-280, -130) within 1.5 s; a second hit only reports that it has
        // already fallen.
        mission.Btn_HitSaw();
        Play.Run(1.5f);
        Assert.Equal(new Vector2(-280, -130), mission.m_SawTrans.anchoredPosition);
        mission.Btn_HitSaw();
        Assert.Equal("It has already fallen.", TopHint);
        // After Btn_GetSaw, hitting with M4Screw selected takes the seesaw apart: the bag then
        // holds M4Saw and M4Seesaw, the screw is used up, and ApartM4Seesaw is saved.
        mission.Btn_GetSaw();
        Play.Give("M4Screw");
        Play.Select("M4Screw");
        mission.Btn_HitSaw();
        Assert.True(InBag("M4Saw") && InBag("M4Seesaw") && !InBag("M4Screw") && GameDataManager.GetOpreationData("ApartM4Seesaw"));

        // The bucket needs M4Handle; once it is set, the handle leaves the bag and SetM4Handle is
        // saved.
        mission.Btn_BucketDown();
        Assert.Equal("The handle is missing.", TopHint);
        Play.Give("M4Handle");
        Play.Select("M4Handle");
        mission.Btn_BucketDown();
        Assert.True(GameDataManager.GetOpreationData("SetM4Handle") && !InBag("M4Handle"));
        mission.m_Paper1Image.color = mission.m_Paper2Image.color = Color.clear;
        mission.Btn_BucketDown();
        Play.Run();
        mission.Btn_BucketClick();
        Play.Give("M4Pineapple");
        Play.Select("M4Pineapple");
        // The pineapple goes into the bucket. After the bucket is lowered again its image is
        // transparent, and the next bucket tap gives both paper halves and uses up the pineapple.
        mission.Btn_BucketClick();
        mission.Btn_BucketDown();
        Play.Run();
        Assert.Equal(0, mission.m_PineappleImage.color.a);
        mission.Btn_BucketClick();
        Assert.True(InBag("M4Paper1") && InBag("M4Paper2") && !InBag("M4Pineapple"));

        // Two taps on the coin add it only once, so the bag holds a single M4Coin.
        mission.Btn_GetCoin();
        mission.Btn_GetCoin();
        Assert.Single(GameDataManager.m_BagData.FindAll(item => item == "M4Coin"));
    }

    [Fact]
    public void Mission5sMirrorsMeltTheIceAndTheBalloonAndExitAnswerTaps()
    {
        Play.Reset();
        Mission5 mission = Play.StartMission<Mission5>(4);
        // The mission's trigger, mirror and light arrays are filled with new Images named
        // Trigger0, Mirror0, Light0 and so on.
        mission.m_SetMirrowTriggers = Images(mission, 2, "Trigger");
        mission.m_Mirrows = Images(mission, 2, "Mirror");
        mission.m_Lights = Images(mission, 3, "Light");
        // These two operations are saved as done, so the mirror handlers find their earlier steps
        // complete.
        GameDataManager.SaveOperationData("RemoveM5Curtain");
        GameDataManager.SaveOperationData("BreakM5Box");
        Play.Give("M5Mirrow1");
        Play.Give("M5Mirrow2");
        // Without M5Mirrow1 selected, the first mirror is not set.
        mission.Btn_SetMirrow1();
        Assert.False(GameDataManager.GetOpreationData("SetM5Mirrow1"));
        Play.Select("M5Mirrow1");
        mission.Btn_SetMirrow1();
        Play.Select("M5Mirrow2");
        mission.Btn_SetMirrow2();
        Play.Run(4);
        // Once both mirrors are set, within 4 s the ice box is transparent and the second door is
        // opaque and clickable.
        Assert.True(mission.m_IceBox.color.a == 0 && mission.m_GetM5Door2.color.a == 1 && mission.m_GetM5Door2.raycastTarget);

        mission.m_BalloonTrans.gameObject.AddComponent<Image>();
        // The balloon moves to x = 50 and shows a hint.
        mission.Btn_MoveBalloon();
        Play.Run();
        Assert.Equal(50, mission.m_BalloonTrans.anchoredPosition.x);
        Assert.Equal("The balloon moves a little.", TopHint);
        ReadChat();
        // Btn_Finish only plays a chat here, which is not saved as WatchChat17.
        mission.Btn_Finish();
        Assert.Equal("Is this the way out?|", ReadChat());
        Assert.False(GameDataManager.GetOpreationData("WatchChat17"));
    }
    /// <summary>
    /// Each mission reacts to certain operation names. Some handlers act at click time, before the
    /// 0.5 s start delay, and others only after it.
    /// </summary>
    [Fact]
    public void EachMissionsOperationsCallItsMethodsAndPreMethodsBeforeTheirDelay()
    {
        Play.Reset();
        // Makes a GetOrSetItem for each name in the current mission, gives it a 0.5 s start delay
        // and clicks it. No scene is given, so Play.Add places it.
        void Operate(params string[] names)
        {
            foreach (string name in names)
            {
                var op = Op<GetOrSetItem>(name);
                op.m_DelayStart = 0.5f;
                Play.Click(op);
            }
        }
        Mission1 m1 = Play.StartMission<Mission1>(0);
        Play.Give("M1Rag");
        // M1Rag stays in the bag through the first three dish cleanings and is removed after the
        // fourth.
        Operate("SetM1DoorHand", "ShovelM1Earth", "CutM1Brand", "OpenM1Door", "CleanM1Dish1", "CleanM1Dish2", "CleanM1Dish3");
        Assert.True(InBag("M1Rag") && m1.m_ShovelImage.color.a == 0);
        Operate("CleanM1Dish4");
        Assert.False(InBag("M1Rag"));

        Mission2 m2 = Play.StartMission<Mission2>(1);
        var bucket = Op<GetOrSetItem>("DropM2Bucket");
        bucket.m_DelayStart = 1;
        // The bucket's hide image is the mission's drop trigger. Right after the click its
        // raycasts are off but it is still opaque; after the 1 s delay it is hidden.
        bucket.m_HideImages = new[] { m2.m_DropTrigger };
        // Called directly with a null event, and the first check follows before any frame passes.
        bucket.OnPointerClick(null);
        Assert.True(!m2.m_DropTrigger.raycastTarget && m2.m_DropTrigger.color.a == 1);
        Play.Run(2);
        Assert.Equal(0, m2.m_DropTrigger.color.a);
        // After these four operations and a frame run, the rope image is fully filled.
        Operate("CutM2Rope", "SetM2Lollipop", "SetM2BirdFood", "SetM2Button");
        Play.Run();
        Assert.Equal(1, m2.m_RopeDown.fillAmount);

        Mission3 m3 = Play.StartMission<Mission3>(3);
        // An Image is added to the stone transform before the shot; afterwards the box ends at
        // (-108, -123).
        m3.m_ShotStoneTrans.gameObject.AddComponent<Image>();
        Operate("ShotM3BirdNest");
        Play.Run();
        Assert.Equal(new Vector2(-108, -123), m3.m_M3BoxTrans.anchoredPosition);

        Mission4 m4 = Play.StartMission<Mission4>(2);
        ReadChat();
        // Raycasts are turned off so the checks show that the car brake and the balloon fire leave
        // them off, while the next two operations turn them on.
        m4.m_NextTrigger.raycastTarget = false;
        Operate("RemoveM4CarBrake", "FireM4Balloon");
        Assert.False(m4.m_NextTrigger.raycastTarget);
        Operate("OpenM4Balloon", "SetM4Apple");
        Assert.True(m4.m_NextTrigger.raycastTarget && m4.m_CarTrans.anchoredPosition == new Vector2(16, 79));
        // SetM4Apple also opens a chat with a single line.
        Assert.Equal("Thank you for the apple!|", ReadChat());

        Play.StartMission<Mission5>(4);
        // Pop5Door is opened so the check can show that SetM5Door closes it.
        var pop = Play.Add<PopBase>("Pop5Door");
        pop.Btn_Open();
        Operate("BreakM5Box", "RemoveM5Curtain", "SetM5Door");
        Assert.False(Shown(pop));
    }
    /// <summary>
    /// Going to a mission saves the unlock setting and LastMission and loads that mission's own
    /// bag. An item given in Mission1 is therefore missing in Mission2 and back again on return.
    /// </summary>
    [Fact]
    public void GoingToAMissionUnlocksItAndReloadsTheBagAndHomeLeadsBackToTheTitle()
    {
        Play.Reset();
        Mission1 mission = Play.StartMission<Mission1>(0);
        Play.Give("M1Knife");
        mission.Btn_GoToMission(1);
        Assert.IsType<Mission2>(Now);
        Assert.True(GameDataManager.GetSetttingData("Mission1", false) && GameDataManager.LastMission == 1 && !InBag("M1Knife"));
        Assert.Equal("Chapter 2", Play.Start.m_MissionName.text);
        GameManager.Instance.GoTo(0);
        // Going back to index 0 returns the same Mission1 instance, not a new one.
        Assert.Same(mission, Now);
        Assert.True(InBag("M1Knife"));

        // The common back button opens the settings window first. Home from there returns to the
        // title and hides the bag, the common window and the settings window.
        Play.Common.Btn_BackToStart();
        var setting = Play.Window<Window_Setting>(WindowName.Window_Setting);
        Assert.True(Shown(setting) && setting.m_HorizontalGo.activeSelf);
        setting.Btn_Home();
        Assert.True(Now == null && Shown(Play.Start) && !Shown(Play.Bag) && !Shown(Play.Common) && !Shown(setting));
    }

    [Fact]
    public void AChatTypesOnTheFrameLoopAdvancesOnTapsAndIsSavedAsWatched()
    {
        Play.Reset();
        bool finished = false;
        Play.StartMission<Mission1>(0);
        Window_Chat.SetFinishCallBack(() => finished = true);
        var chat = Play.Window<Window_Chat>(WindowName.Window_Chat);
        // The chat types its line over frames, so right after it starts only part of the first
        // line is shown.
        Assert.Equal("Where are we? The door", chat.m_ContentText.text.Substring(0, 22));
        Assert.NotEqual("Where are we? The door is locked.", chat.m_ContentText.text);
        // The first tap completes the line still typing; the next tap moves on to the following
        // line.
        chat.Btn_ContentClick();
        Assert.Equal("Where are we? The door is locked.", chat.m_ContentText.text);
        chat.Btn_ContentClick();
        Play.Run(2);
        Assert.Equal("Let's look around for a way out.", chat.m_ContentText.text);
        Assert.Equal("Girl", chat.m_ChNameTexts[1].text);
        Assert.False(finished);
        // The tap after the last line closes the chat, calls the finish callback and saves
        // WatchChat1.
        chat.Btn_ContentClick();
        Assert.True(finished && !Shown(chat) && GameDataManager.GetOpreationData("WatchChat1"));
        // A watched chat does not start again, and an unknown key does not start one either; both
        // calls return false.
        Assert.False(Window_Chat.ChargeStartChat("1"));
        Assert.False(Window_Chat.ChargeStartChat("99"));
        Assert.False(Shown(chat));
    }

    [Fact]
    public void ANewSpeakerTakesTheSideOfTheOneWhoDidNotSpeakLast()
    {
        Play.Reset();
        // Boy, Girl, Boy again, then the third speaker, as a paragraph of the chat table holds its lines.
        GameDataManager.m_ChatParagraphDic.Add("Three", new[] { "c1_1", "c1_2", "c4_1", "c25_1" });
        try
        {
            Window_Chat.ChargeStartChat("Three", false);
            var chat = Play.Window<Window_Chat>(WindowName.Window_Chat);
            // Each step lets a line finish typing and then taps on, so after three taps the fourth
            // line, spoken by a third speaker, is up.
            for (int i = 0; i < 3; i++) { Play.Run(3); chat.Btn_ContentClick(); }
            Play.Run(3);
            Assert.Equal("Thank you for the apple!", chat.m_ContentText.text);
            // The Boy keeps slot 0 and the new speaker takes slot 1, shown as ???, while the side
            // that is not speaking is greyed out.
            Assert.Equal("Boy", chat.m_ChNameTexts[0].text);
            Assert.Equal("???", chat.m_ChNameTexts[1].text);
            Assert.Equal(Color.grey, chat.m_ChImages[0].color);
            chat.Btn_ContentClick();
        }
        finally { GameDataManager.m_ChatParagraphDic.Remove("Three"); }
    }

    /// <summary>
    /// A finish callback may start another chat and set a new callback. ReadChat keeps reading
    /// across both chats, and the second callback fires at the end of the second chat.
    /// </summary>
    [Fact]
    public void AChatsFinishCallBackMayStartTheNextChatAndWaitForItsEnd()
    {
        Play.Reset();
        bool secondFinished = false;
        Play.StartMission<Mission1>(0);
        Window_Chat.SetFinishCallBack(() =>
        {
            Window_Chat.ChargeStartChat("24");
            Window_Chat.SetFinishCallBack(() => secondFinished = true);
        });
        Assert.Equal("Where are we? The door is locked.|Let's look around for a way out.|All three stones are in place.|", ReadChat());
        Assert.True(secondFinished);
    }

    [Fact]
    public void CutScenesLeadFromMission4ToMission3AndEndTheGameOnTheTitle()
    {
        Play.Reset();
        Mission4 mission = Play.StartMission<Mission4>(2);
        ReadChat();
        // Until the first clip ends the game stays in Mission4 with the common window hidden.
        // After it Mission3 is made, and a second clip plays before the common window returns and
        // the anim window's children are removed.
        mission.Btn_Next();
        var anim = Play.Window<Window_Anim>(WindowName.Window_Anim);
        // The clip length of the first animator found is used as the wait for every clip in this
        // test.
        float clipLength = anim.GetComponentInChildren<Animator>().clip.length;
        Play.Run(clipLength - 0.1f);
        Assert.True(Now is Mission4 && Shown(anim) && !Shown(Play.Common));
        Play.Run(1);
        Assert.IsType<Mission3>(Now);
        Play.Run(clipLength + 0.1f);
        Assert.True(Shown(Play.Common) && anim.transform.childCount == 0);
        Assert.Equal("We have come this far.|Let's keep going!|", ReadChat());

        Mission5 ending = Play.StartMission<Mission5>(4);
        // Starting Mission5 plays its own clip first and then a chat.
        Play.Run(clipLength + 0.1f);
        Assert.Equal("Is this the last place?|Let's find the way home.|", ReadChat());
        // The first finish tap only plays a chat; the second starts the Anim5 clip.
        ending.Btn_Finish();
        ReadChat();
        ending.Btn_Finish();
        Assert.Equal("Anim5(Clone)", anim.GetComponentInChildren<AnimationEvent>().name);
        Play.Run(clipLength + 0.1f);
        Assert.Equal("We made it out!|Let's go home.|", ReadChat());
        // After the last chat the title is back, the loading backdrop is transparent and the link
        // window is open; the window is closed so later tests do not find it.
        Play.Run();
        Assert.True(Now == null && Shown(Play.Start) && !Shown(anim) && UIRoot.Instance.m_LoadingBg.color.a == 0);
        Assert.True(Shown(Play.Window<Window_Link>(WindowName.Window_Link)));
        WindowManager.Instance.CloseWindow(WindowName.Window_Link);
    }

    [Fact]
    public void ProgressSurvivesARestartAndDeletingTheSavesForgetsIt()
    {
        Play.Reset();
        Mission1 mission = Play.StartMission<Mission1>(0);
        ReadChat();
        Play.Give("M1Knife");
        GameDataManager.SaveOperationData("SetM1AllStones");
        mission.Btn_Next();
        // A tip is unlocked before the copy, so the help button in the host run shows its text.
        TipManager.AddUnLockTip("1_1");
        // The host run opens the chapter panel, steps back from chapter 2 to chapter 1, enters it,
        // clicks the knife and presses help.
        string output = Play.RunHost(CopySaves("saved"), "Window_Start Btn_OpenMissionPanel\nWindow_Start Btn_MissionNext -1\n" +
            "Window_Start Btn_MissionClick\nclick M1Knife\nWindow_Common Btn_Help\n");
        Assert.Contains("m_MissionName: Chapter 2", output);
        Assert.Contains("[Mission1]", output);
        // The chat already read is not shown again, and the knife click finds an active object.
        Assert.DoesNotContain("[Window_Chat]", output);
        Assert.DoesNotContain("no active object", output);
        Assert.Contains("m_TipText: Use the broom", output);

        GameManager.Instance.BackToStart();
        Play.Start.RefreshMission(0);
        // Deleting this chapter's progress asks for confirmation. Yes resets LastMission to -1 but
        // keeps Mission1Finish, and restarting Mission1 gives an empty bag and plays the opening
        // chat again.
        Play.Start.Btn_DeleteMissionInfo();
        var dialog = Play.Window<Window_CW>(WindowName.Window_CW);
        Assert.Equal("Delete the saved progress of this chapter?", dialog.m_CWContent.text);
        dialog.Btn_CWYes();
        Assert.True(GameDataManager.LastMission == -1 && GameDataManager.GetSetttingData("Mission1Finish", false));
        Play.StartMission<Mission1>(0);
        Assert.False(InBag("M1Knife"));
        Assert.True(Shown(Play.Window<Window_Chat>(WindowName.Window_Chat)));

        // After all saves are deleted, the host run still enters Mission1, but help asks for gold
        // and no tip text is shown.
        Play.Start.Btn_DeleteInfos();
        output = Play.RunHost(CopySaves("deleted"), "Window_Start Btn_OpenMissionPanel\nWindow_Common Btn_Help\n");
        Assert.Contains("[Mission1]", output);
        Assert.Contains("Spend 2 gold for a hint?", output);
        Assert.DoesNotContain("m_TipText", output);
    }
}
