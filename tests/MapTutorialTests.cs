/*
 * Drives the game's scene scripts on the stub engine. Each test advances simulated time with
 * Engine.Run or Engine.Frame, calls the scripts' public methods as a button or key would, then
 * asserts on positions, active flags, texts, saved prefs and console output. Frames last 0.01 s,
 * so Run(0.1) is ten frames, and a wait or invoke fires on the first frame whose time reaches it.
 * Clones are found by the "(Clone)" suffix that Instantiate adds to their names.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTutorialTests : SceneTest
{
    TutorialScript tutorial { get { return Get<TutorialScript>("TutorialScript"); } }
    UI_Handler ui { get { return Get<UI_Handler>("UI_Handler"); } }

    [Fact]
    public void FirstGamePlacesEachObstacleOnItsMarkersCellWithItsGrass()
    {
        // Nothing may be placed in the first 0.1 s; the second run shows the obstacles appear
        // before 0.2 s.
        Engine.Run(0.1);
        Assert.Null(Get("Tree(Clone)"));
        Engine.Run(0.1);
        Transform rock = Get("Rock(Clone)").transform;
        // (550, 350) is the centre of column 5, row 3 on the 100-unit grid traced in
        // GridCellIsTheColumnAndRowUnderThePosition, which matches the iColumn and jRow checked
        // below.
        Assert.Equal("(550.0, 350.0, 0.0)", rock.position.ToString());
        Assert.Same(Get("GroupRemovables").transform, rock.parent);
        Assert.Same(rock, Get("RockGrass(Clone)").transform.parent);
        // Order: rock removable and grass index, rock column and row, then tree removable and
        // grass index.
        Assert.Equal(new[] { 1, 1, 5, 3, 0, 0 }, new[] { rock.GetComponent<RemovableSelector>().removableIndex, Get<GrassSelector>("RockGrass(Clone)").grassIndex,
            rock.GetComponent<RemovableSelector>().iColumn, rock.GetComponent<RemovableSelector>().jRow,
            Get<RemovableSelector>("Tree(Clone)").removableIndex, Get<GrassSelector>("TreeGrass(Clone)").grassIndex });
    }

    [Fact]
    public void AStartAfterTheTutorialPlacesNoObstacle()
    {
        // The pref is set before rebuilding the scene so the fresh scene starts with it; one
        // second is well past the 0.2 s by which obstacles normally appear.
        PlayerPrefs.SetInt("TownHall", 1);
        SceneBuilder.Build();
        Engine.Run(1);
        Assert.Null(Get("Tree(Clone)"));
    }

    [Fact]
    public void GridCellIsTheColumnAndRowUnderThePosition()
    {
        GridManager grid = GridManager.instance;
        Transform marker = new GameObject("marker").transform;
        // Cells are 100 units wide, found by whole division: 1999/100 = 19.99 gives column 19, and
        // y = 100 already falls in row 1 while x = 99.9 stays in column 0.
        foreach ((float x, float y, float column, float row) in new[] { (0f, 0f, 0f, 0f), (99.9f, 100f, 0f, 1f), (1999f, 250f, 19f, 2f) })
        {
            marker.position = new Vector3(x, y, 0);
            Assert.Equal((column, row), (grid.GetDimentions(marker).x, grid.GetDimentions(marker).y));
        }
        // nodes[1, 2] is column 1, row 2, whose centre is (1·100+50, 2·100+50) = (150, 250).
        Assert.Equal("(150.0, 250.0, 0.0)", grid.nodes[1, 2].position.ToString());
    }

    [Fact]
    public void FirstStepTypesItsMessageWithNextLockedUntilTyped()
    {
        Button next = Field<Button>(tutorial, "NextButton");
        // After 0.1 s the message has only started typing and Next stays locked; by 1.1 s it is
        // complete and Next unlocks.
        Engine.Run(0.1);
        Assert.True(Shown("TutorialObject"));
        Assert.StartsWith("Welcome", Text(tutorial, "MessageText"));
        Assert.False(next.interactable);
        Engine.Run(1);
        Assert.Equal("Welcome, chief! This land is yours.", Text(tutorial, "MessageText"));
        Assert.True(next.interactable);
    }

    [Fact]
    public void RequiredButtonsLeadThroughTheStepsAndTheEndSavesTheGame()
    {
        Engine.Run(1);
        // Next only works once the first message has finished, hence the one-second run before it.
        tutorial.NextStepClick();
        Engine.Run(1);
        Assert.True(Shown("FinishNowButton"));
        // The hand pointer jumps to the marker of whichever required button is shown.
        Assert.Equal(Get("FinishNowHand").transform.position, tutorial.Hand.transform.position);
        tutorial.PressedRequiredButton();
        Assert.False(Shown("FinishNowButton"));
        Assert.True(Shown("TownHallButton"));
        Assert.Equal(Get("TownHallHand").transform.position, tutorial.Hand.transform.position);
        tutorial.PressedRequiredButton();
        Assert.False(Shown("TownHallButton"));
        // Pressing the last required button locks Next again until the closing message has typed.
        Assert.False(Field<Button>(tutorial, "NextButton").interactable);
        Engine.Run(1);
        Assert.Equal("Well done! Your town is ready.", Text(tutorial, "MessageText"));
        tutorial.NextStepClick();
        Engine.Run(0.2);
        // The final Next saves the scene; the Hut line holds the values the save writes for it.
        Assert.Contains("Hut,1,600,900,0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "savegame.csv")));
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("TownHall"), PlayerPrefs.GetInt("Tutorial") });
        Assert.False(Shown("TutorialObject"));
        // The end of the tutorial leaves the camera zoomed out at a fixed spot.
        Assert.Equal(0.3f, tutorial.Camera.GetComponent<tk2dCamera>().ZoomFactor);
        Assert.Equal(new Vector3(-1000, 8000, -10), tutorial.Camera.transform.position);
        // A rebuilt scene reads the Tutorial pref and keeps the tutorial hidden.
        SceneBuilder.Build();
        Engine.Run(1);
        Assert.False(Shown("TutorialObject"));
    }

    [Fact]
    public void FinishNowOfTheBuilderHidesItsButtonAndGoesOnLater()
    {
        Engine.Run(1);
        tutorial.NextStepClick();
        Engine.Run(1);
        // The TownHall button stays hidden for 2.2 s after the call and is shown by 2.3 s.
        tutorial.pressToolBuilderFinishNow();
        Assert.False(Shown("FinishNowButton"));
        Engine.Run(2.2);
        Assert.False(Shown("TownHallButton"));
        Engine.Run(0.1);
        Assert.True(Shown("TownHallButton"));
    }

    [Fact]
    public void TutorialOpensTheTownHallFinishesTheBuildingAndMovesTheCamera()
    {
        // One frame runs every Start before the methods are called directly.
        Engine.Frame();
        tutorial.ShowTownHall();
        Assert.True(Get<TownHallPRod_Upgrades>("TownHallPRod_Upgrades").TownHallDialog.activeSelf);
        tutorial.Finish();
        Assert.True(Shown("NewHut"));
        Assert.Null(Get("ConstructionSite"));
        tutorial.ChangeCameraPosition(Get("Mine").transform);
        Assert.Equal(Get("Mine").transform.position, tutorial.Camera.transform.position);
        // Moving the camera to a target sets zoom 0.55; ZoomBack sets 0.2.
        Assert.Equal(0.55f, tutorial.Camera.GetComponent<tk2dCamera>().ZoomFactor);
        tutorial.ZoomBack();
        Assert.Equal(0.2f, tutorial.Camera.GetComponent<tk2dCamera>().ZoomFactor);
    }

    [Fact]
    public void LevelsShowTheLevelUpDialogOrTheUnlockNoticeAtTheirLevel()
    {
        // 20 experience is 5·2², so the level is 3 and the level-3 unlock notice shows while level
        // 5 stays locked.
        stats.experience = 20;
        stats.UpdateUI();
        Assert.Equal(3, stats.level);
        Assert.True(ui.UnlockStuffDialog.activeSelf && ui.Level3.activeSelf);
        Assert.False(Shown("LockLevel3"));
        Assert.True(Shown("LockLevel5"));
        stats.experience = 45;
        // The stub's AudioSource logs each clip as "Playing" plus its name, so sounds are checked
        // in the captured console text.
        string output = Output(stats.UpdateUI);
        Assert.Equal(4, stats.level);
        Assert.True(ui.LevelUpDialog.activeSelf);
        Assert.False(ui.Level3.activeSelf);
        Assert.Contains("Playing LevelComplete", output);
        ui.HideLevelUpDialog();
        Assert.False(ui.LevelUpDialog.activeSelf || ui.UnlockStuffDialog.activeSelf);
    }

    [Fact]
    public void LevelRisesOnceExperienceReachesFiveTimesTheLevelSquared()
    {
        // Thresholds are 5·level²: 4 < 5 keeps level 1, 5 = 5·1² gives 2, 79 < 80 stays at 4, 80 =
        // 5·4² gives 5.
        stats.experience = 4;
        stats.UpdateUI();
        Assert.Equal(1, stats.level);
        stats.experience = 5;
        stats.UpdateUI();
        Assert.Equal(2, stats.level);
        stats.experience = 79;
        stats.UpdateUI();
        Assert.Equal(4, stats.level);
        stats.experience = 80;
        stats.UpdateUI();
        Assert.Equal(5, stats.level);
    }

    [Fact]
    public void SettingsDialogAndTabs()
    {
        Assert.Contains("Playing ClickSound", Output(ui.ShowSettingsUpDialog));
        Assert.True(ui.SettingsDialog.activeSelf);
        ui.HideSettingsUpDialog();
        Assert.False(ui.SettingsDialog.activeSelf);
        ui.HideOtherTabs(1);
        Assert.Equal(new[] { false, true, false }, new[] { Shown("Page0"), Shown("Page1"), Shown("Page2") });
        // An index with no page, here 3, hides all three pages.
        ui.HideOtherTabs(3);
        Assert.Equal(new[] { false, false, false }, new[] { Shown("Page0"), Shown("Page1"), Shown("Page2") });
    }

    [Fact]
    public void MapSwitchesTheMapCameraAndUIAgainstTheGameplayUI()
    {
        MapManager map = Get<MapManager>("MapManager");
        map.ShowMapClicked();
        Assert.Equal(new[] { true, true, false }, new[] { Shown("MapCamera"), Shown("MapUI"), Shown("GamePlayUI") });
        map.HideMapClicked();
        Assert.Equal(new[] { false, false, true }, new[] { Shown("MapCamera"), Shown("MapUI"), Shown("GamePlayUI") });
    }

    [Fact]
    public void ShopMovesToItsShowPlaceAndHides()
    {
        ShopAnimationController shop = Get<ShopAnimationController>("ShopAnimationController");
        shop.ShowShop();
        Assert.True(shop.shopRef.activeSelf && shop.Bg.activeSelf);
        // Halfway through, at 0.15 s, the shop is near y = -500 to one decimal; by 0.3 s it sits
        // exactly on its show place.
        Engine.Run(0.15);
        Assert.Equal(-500f, shop.shopRef.transform.position.y, 1);
        Engine.Run(0.15);
        Assert.Equal(shop.shopShowPlace.position, shop.shopRef.transform.position);
        shop.HideShop();
        Assert.False(shop.shopRef.activeSelf || shop.Bg.activeSelf);
    }

    [Fact]
    public void ShopHelpPopupShowsItsArgumentsOrItsDefaults()
    {
        ShopHelpPopup popup = Get<ShopHelpPopup>("ShopHelpPopup");
        popup.PopulateShopHelpPopup();
        // With no arguments the popup shows the placeholder name and -1 for cost and build time.
        Assert.Equal(new[] { "No Name", "-1", "-1" }, new[] { popup.ItemName.text, popup.ItemCost.text, popup.ItemTimeToBuild.text });
        popup.PopulateShopHelpPopup("Hut", "A home", 200, 60, "2");
        Assert.Equal(new[] { "Hut", "A home", "200", "60", "2" }, new[] { popup.ItemName.text, popup.ItemDescription.text,
            popup.ItemCost.text, popup.ItemTimeToBuild.text, popup.ItemLimit.text });
        popup.HideShopHelpPopup();
        Assert.False(popup.shopHelpPopup.activeSelf);
        popup.ShowShopHelpPopup();
        Assert.True(popup.shopHelpPopup.activeSelf);
    }

    [Fact]
    public void EscapeShowsTheExitDialogWhichHidesOrQuits()
    {
        ExitDialog exit = Get<ExitDialog>("ExitDialog");
        Engine.Frame();
        Assert.False(Shown("ExitDialogObj"));
        // Escape is held for exactly one frame, then released so later frames don't see it.
        Input.heldKey = KeyCode.Escape;
        Engine.Frame();
        Input.heldKey = KeyCode.None;
        Assert.True(Shown("ExitDialogObj"));
        exit.DontQuitGame();
        Assert.False(Shown("ExitDialogObj"));
        bool quit = false;
        // The stub's Application.Quit only raises quitting, so the test subscribes to see that the
        // quit was asked for.
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        exit.YesQuitGame();
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void AboutOpensTheLinkAndPlaysTheClick()
    {
        AboutScript about = Get<AboutScript>("AboutScript");
        Assert.Contains("OpenURL https://www.facebook.com/ExampleGamePage", Output(about.FollowLink));
        Assert.Contains("Playing ClickSound", Output(about.ShowAboutDialog));
    }

    [Fact]
    public void LoadingBarFillsOverTwoSecondsThenHides()
    {
        Image bar = Get<LoadingBar>("LoadingBar").loading_Bar;
        // Halfway through the two seconds the bar is about half full; by 2.1 s it is full and the
        // bar is hidden.
        Engine.Run(1);
        Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
        Assert.True(Shown("LoadingBar"));
        Engine.Run(1.1);
        Assert.Equal(1f, bar.fillAmount);
        Assert.False(Shown("LoadingBar"));
    }

    [Fact]
    public void EffectsMoveUnderGroupEffectsAndEndOnTime()
    {
        Engine.Frame();
        Assert.Same(Get("GroupEffects").transform, Get("AutoDestruct").transform.parent);
        Assert.Same(Get("GroupEffects").transform, Get("Grave").transform.parent);
        // The grave pivot's z is -10/3500 after the first frame, checked to six decimals.
        Assert.Equal(-10f / 3500f, Get("GravePivot").transform.position.z, 6);
        Assert.Equal("Foreground", Get("SetLayer").GetComponent<Renderer>().sortingLayerName);
        // After the first frame plus 1.9 s the effect still exists; 0.1 s later it is gone.
        Engine.Run(1.9);
        Assert.NotNull(Get("AutoDestruct"));
        Engine.Run(0.1);
        Assert.Null(Get("AutoDestruct"));
    }

    [Fact]
    public void StarRisesFadesAndIsDestroyed()
    {
        Star star = Get<Star>("Star");
        // After one second the star has risen to y ≈ 5 and its alpha is 0.96; 25 more seconds end
        // with it destroyed.
        Engine.Run(1);
        Assert.Equal(5f, star.transform.position.y, 1);
        Assert.Equal(0.96f, star.GetComponent<tk2dSprite>().color.a, 3);
        Engine.Run(25);
        Assert.Null(Get("Star"));
    }

    [Fact]
    public void AnimatorBTakesAnimatorAsFrameFromFiveSecondsOn()
    {
        AnimationSynch synch = Get<AnimationSynch>("AnimationSynch");
        // Frame 40 puts B out of step; the frames still differ at 4.9 s and match by 5.1 s.
        synch.animatorB.SetFrame(40);
        Engine.Run(4.9);
        Assert.NotEqual(synch.animatorA.CurrentFrame, synch.animatorB.CurrentFrame);
        Engine.Run(0.2);
        Assert.Equal(synch.animatorA.CurrentFrame, synch.animatorB.CurrentFrame);
    }

    [Fact]
    public void ArrowReachesItsEndPointAndComesBackAndRestartsWhenShownAgain()
    {
        ArrowAnimation arrow = Get<ArrowAnimation>("ArrowAnimation");
        // Each leg takes 0.7 s: end point at 0.7 s, start point at 1.4 s.
        Engine.Run(0.7);
        Assert.Equal(arrow.endPosistion.position, arrow.transform.position);
        Engine.Run(0.7);
        Assert.Equal(arrow.startPosistion.position, arrow.transform.position);
        Engine.Run(0.35);
        // Turning the arrow off and on mid-leg makes it start over, so 0.7 s later it is back at
        // the end point.
        arrow.gameObject.SetActive(false);
        arrow.gameObject.SetActive(true);
        Engine.Run(0.7);
        Assert.Equal(arrow.endPosistion.position, arrow.transform.position);
    }

    [Fact]
    public void GrassTurnsRedWhileItTouchesGrassAndOnlyGrass()
    {
        GameObject hut = Get("HutGrass");
        tk2dSprite tile = hut.GetComponent<tk2dSprite>();
        Engine.Frame();
        // Stats is not grass, so touching it leaves the tile green.
        hut.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Get("Stats") });
        Assert.Equal(new Color(0, 1, 0, 1), tile.color);
        hut.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Get("MineGrass") });
        hut.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Get("TownHallGrass") });
        Assert.Equal(Color.red, hut.GetComponent<tk2dTiledSprite>().color);
        hut.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = Get("MineGrass") });
        // Contacts are counted: with one of two grass contacts left the tile stays red, and only
        // when the last leaves does it return to green.
        Assert.Equal(Color.red, tile.color);
        hut.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = Get("TownHallGrass") });
        Assert.Equal(new Color(0, 1, 0, 1), tile.color);
        Assert.Equal(new Color(0, 1, 0, 1), hut.GetComponent<tk2dTiledSprite>().color);
    }

    [Fact]
    public void RemovableGrassGoesBackToItsPlainTint()
    {
        GameObject hut = Get("HutGrass");
        // With isremovable set, leaving the last contact gives white rather than green.
        hut.GetComponent<GrassCollider2D>().isremovable = true;
        Engine.Frame();
        hut.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Get("MineGrass") });
        hut.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = Get("MineGrass") });
        Assert.Equal(Color.white, hut.GetComponent<tk2dTiledSprite>().color);
    }
}
