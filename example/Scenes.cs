/*
 * Builds, in code, the object trees for each menu and for the pitch. Each builder makes a named
 * root, adds one script, and joins that script's public fields to child objects made by small
 * helpers, so the object tree mirrors the fields. RegisterPrefabs hands the builders to Host under
 * the resource paths the scripts load, with blank tagged objects standing in for the rest. Tags
 * matter as much as names, because scripts such as CoreGame find objects by tag when they wake, so
 * the builders set tags before anything is woken.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part that Unity's scene and prefab files would hold: each builder makes the objects of
/// one menu or of the pitch, with the scripts of src/ and their fields joined, ready to be woken.
/// The example and the tests share them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order matters: Program taps index 0 as America. Each name is also a case of
    /// ControllerScript's teamsOfRegion switch and its regionOf list, so renaming one breaks the
    /// lookup of that continent's teams.
    /// </summary>
    public static readonly string[] Continents = { "America", "Africa", "Oceania", "Asia", "Europe" };

    /// <summary>
    /// The prefabs the scripts load with Resources.Load. Menus whose scripts are not here are blank
    /// placeholders carrying the tag the scripts look for.
    /// </summary>
    public static void RegisterPrefabs()
    {
        // Each builder is passed as a delegate rather than as a built object, so nothing is
        // created until a path is loaded.
        Host.RegisterPrefab("SubMenus/AlertDialog", AlertDialog);
        Host.RegisterPrefab("SubMenus/InsufficientAmoutDialog", InsufficientDialog);
        Host.RegisterPrefab("SubMenus/VersusMenu3d", VersusMenu);
        Host.RegisterPrefab("Menus/WorldMapMenu", WorldMapMenu);
        Host.RegisterPrefab("Menus/PlayerGymMenu", GymMenu);
        Host.RegisterPrefab("Menus/PlayerCustomizationMenu", CustomizationMenu);
        Host.RegisterPrefab("Menus/LeaguaeLevelsMenu", LeagueLevelsMenu);
        Host.RegisterPrefab("Menus/StoreMenu", () => Blank("StoreMenu", "StoreMenu"));
        Host.RegisterPrefab("Menus/MainMenu", () => Blank("MainMenu", "MainMenu"));
        // Settings is the one blank whose tag, settingMenu, differs from its object name.
        Host.RegisterPrefab("SubMenus/SettingsMenu", () => Blank("SettingsMenu", "settingMenu"));
        // Each lambda captures its own menu, since a foreach variable is fresh on every iteration,
        // so the path Menus/CareerMenu yields an untagged object named CareerMenu.
        foreach (string menu in new[] { "SubMenus/PlayerNameListMenu", "Menus/PlayerProfileMenu", "Menus/RegionTeamSelectionMenu", "Menus/EarnCoinsMenu", "Menus/SuddenDeathTournament", "Menus/wcGroupStage", "Menus/CareerMenu" })
            Host.RegisterPrefab(menu, () => Blank(menu.Split('/')[1]));
        // The twelve paths, Opponent_0 to Opponent_11, all share one builder, so the spawned
        // opponents differ only by path.
        for (int i = 0; i < 12; i++)
            Host.RegisterPrefab("Prefabs/Opponents/Opponent_" + i, Opponent);
    }

    public static GameObject Blank(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    /// <summary>
    /// Setting transform.parent puts the new object under the given one, and every helper below
    /// builds on this.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Each component gets its own child object named after its field, so two labels never share an
    /// object. T needs a parameterless constructor to meet the new() constraint.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// UILocalize sits on the same object as the label it belongs to.
    /// </summary>
    static UILabel Localized(GameObject parent, string name)
    {
        UILabel label = Add<UILabel>(parent, name);
        label.gameObject.AddComponent<UILocalize>();
        return label;
    }

    /// <summary>
    /// NGUICountingLabelScript reads GetComponent&lt;UILabel&gt;() on its own object, so both must
    /// share that object. Its Update adds max(1, endingValue × deltaTime) per frame: with
    /// endingValue 50 and deltaTime 0.02 that is 1 per frame, so the label reads 50 after fifty
    /// frames.
    /// </summary>
    static UILabel Counting(GameObject parent, string name)
    {
        UILabel label = Add<UILabel>(parent, name);
        label.gameObject.AddComponent<NGUICountingLabelScript>();
        return label;
    }

    /// <summary>
    /// The object tagged "UI" that carries the ad controller.
    /// </summary>
    public static AdController UI()
    {
        return new GameObject("UI") { tag = "UI" }.AddComponent<AdController>();
    }

    public static HeaderMenuListener Header()
    {
        // Tagged Header; each field becomes a child of the same name, and Home is a bare object
        // with no component.
        GameObject root = new GameObject("Header") { tag = "Header" };
        HeaderMenuListener header = root.AddComponent<HeaderMenuListener>();
        header.coinsLabel = Add<UILabel>(root, "Coins");
        header.playerName = Add<UILabel>(root, "PlayerName");
        header.levelNumber = Add<UILabel>(root, "Level");
        header.flag = Add<UISprite>(root, "Flag");
        header.saveName = Add<UISprite>(root, "SaveName");
        header.homeButton = Child(root, "Home");
        return header;
    }

    /// <summary>
    /// Five continent buttons are made in Continents order, each with a sprite, a colour tween and
    /// a Lock child. continentLocks holds the Lock children, so a lock's parent name is its
    /// continent. Ten hidden team slots follow under Countries.
    /// </summary>
    public static GameObject WorldMapMenu()
    {
        GameObject root = new GameObject("WorldMapMenu");
        WorldMapMenuListener map = root.AddComponent<WorldMapMenuListener>();
        map.continentParent = Child(root, "Continents");
        map.continentLocks = Continents.Select(name =>
        {
            GameObject button = Child(map.continentParent, name);
            button.AddComponent<UISprite>();
            button.AddComponent<TweenColor>();
            return Child(button, "Lock");
        }).ToArray();
        map.pointer = Child(map.continentParent, "Pointer");
        map.countryList = Child(root, "Countries");
        map.regionTeams = new GameObject[10];
        map.teamLocks = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Slots are named from 1, so slot 0 is named "1". They are stacked 60 units apart, so
            // slot 3 sits at y = -180.
            GameObject slot = map.regionTeams[i] = Child(map.countryList, "" + (i + 1));
            slot.transform.localPosition = new Vector3(0, -60 * i, 0);
            slot.AddComponent<UISprite>();
            slot.AddComponent<UIButton>();
            Add<UILabel>(slot, "Name");
            map.teamLocks[i] = Child(slot, "Lock");
            // Slots start inactive, and Program lists only active ones, so a slot shows only after
            // something activates it.
            slot.SetActive(false);
        }
        map.teamPointer = Child(map.countryList, "TeamPointer");
        map.watchVideoButtonSprite = Child(map.countryList, "WatchVideo");
        return root;
    }

    /// <summary>
    /// team2Name is the only localized label, and playerPriceLabel sits under the Buy object rather
    /// than under the root.
    /// </summary>
    public static GameObject VersusMenu()
    {
        GameObject root = new GameObject("VersusMenu3d");
        SelectEnemyPlayerScript versus = root.AddComponent<SelectEnemyPlayerScript>();
        versus.team1Name = Add<UILabel>(root, "Team1Name");
        versus.team2Name = Localized(root, "Team2Name");
        versus.currentRegion = Add<UILabel>(root, "Region");
        versus.buyButtonWidget = Child(root, "Buy");
        versus.playerPriceLabel = Add<UILabel>(versus.buyButtonWidget, "Price");
        versus.team1Flag = Add<UISprite>(root, "Team1Flag");
        versus.team2Flag = Add<UISprite>(root, "Team2Flag");
        versus.regionSprite = Add<UISprite>(root, "RegionSprite");
        versus.ownRegionSprite = Add<UISprite>(root, "OwnRegionSprite");
        versus.RankLabel = Add<UILabel>(root, "Rank");
        versus.nextButton = Child(root, "Next");
        versus.PlayerChangeButtons = Child(root, "PlayerChangeButtons");
        versus.pointer = Child(root, "Pointer");
        versus.ownTeamSkills = Add<UISlider>(root, "OwnSkills");
        versus.opponentTeamSkills = Add<UISlider>(root, "OpponentSkills");
        versus.ownSkillsLabel = Add<UILabel>(root, "OwnSkillsLabel");
        versus.opponentSkillsLabel = Add<UILabel>(root, "OpponentSkillsLabel");
        versus.timeLabel = Add<UILabel>(root, "Time");
        // FlagScript's Awake stores it in FlagScript.share, and its Start writes
        // ControllerScript.team1Name and team2Name into Flag1 and Flag2 as sprite names, so both
        // sprites must be wired here.
        FlagScript flags = Add<FlagScript>(root, "Flags");
        flags.team1Flag = Add<UISprite>(flags.gameObject, "Flag1");
        flags.team2Flag = Add<UISprite>(flags.gameObject, "Flag2");
        return root;
    }

    /// <summary>
    /// The dialogs share one shape: a Body object holding the description, the value labels and a
    /// Close object. Here the coin label sits one level deeper, under a Coins widget.
    /// </summary>
    public static GameObject AlertDialog()
    {
        GameObject root = new GameObject("AlertDialog");
        AlertDialogManager dialog = root.AddComponent<AlertDialogManager>();
        dialog.alertBoxBody = Child(root, "Body");
        dialog.descriptionLabel = Localized(dialog.alertBoxBody, "Description");
        dialog.coinWidget = Child(dialog.alertBoxBody, "Coins");
        dialog.coinLabel = Add<UILabel>(dialog.coinWidget, "CoinLabel");
        dialog.closeButton = Child(dialog.alertBoxBody, "Close");
        return root;
    }

    public static GameObject InsufficientDialog()
    {
        GameObject root = new GameObject("InsufficientAmoutDialog");
        InsufficientAmountDialogListener dialog = root.AddComponent<InsufficientAmountDialogListener>();
        dialog.alertBoxBody = Child(root, "Body");
        dialog.details = Add<UILabel>(dialog.alertBoxBody, "Details");
        dialog.descriptionLabel = Add<UILabel>(dialog.alertBoxBody, "Description");
        dialog.neededCoinsLabel = Add<UILabel>(dialog.alertBoxBody, "NeededCoins");
        dialog.closeButton = Child(dialog.alertBoxBody, "Close");
        return root;
    }

    /// <summary>
    /// Unlike AlertDialog, the coin label here counts up through NGUICountingLabelScript and sits
    /// directly in the body.
    /// </summary>
    public static GameObject KoFinalDialog()
    {
        GameObject root = new GameObject("KoFinalDialog");
        koFinalDialogueListener dialog = root.AddComponent<koFinalDialogueListener>();
        dialog.alertBoxBody = Child(root, "Body");
        dialog.descriptionLabel = Localized(dialog.alertBoxBody, "Description");
        dialog.coinLabel = Counting(dialog.alertBoxBody, "Coins");
        dialog.closeButton = Child(dialog.alertBoxBody, "Close");
        return root;
    }

    public static GameObject LeagueFinalDialog()
    {
        GameObject root = new GameObject("LeaguageFinalDialog");
        leaguageFinalDialogueListener dialog = root.AddComponent<leaguageFinalDialogueListener>();
        dialog.alertBoxBody = Child(root, "Body");
        dialog.descriptionLabel = Localized(dialog.alertBoxBody, "Description");
        dialog.coinLabel = Counting(dialog.alertBoxBody, "Coins");
        dialog.closeButton = Child(dialog.alertBoxBody, "Close");
        return root;
    }

    public static GameObject LanguageMenu()
    {
        GameObject root = new GameObject("LanguageMenu");
        root.AddComponent<LanguageMenuListeners>().testText = Add<UILabel>(root, "Test");
        return root;
    }

    /// <summary>
    /// Twelve rows, each a flag and the labels wins, losses, draws, points and name.
    /// </summary>
    public static GameObject LeagueLevelsMenu()
    {
        // Range(1, 12) yields 1 to 12, so the rows are Row1 to Row12, matching the twelve entries
        // of ControllerScript.LeagueTeams. Each row's children come in a fixed order: Flag, then
        // Wins, Losses, Draws, Points and Name.
        GameObject root = new GameObject("LeaguaeLevelsMenu");
        LeaguaeLevelsMenuManager league = root.AddComponent<LeaguaeLevelsMenuManager>();
        league.matchTitleLabel = Add<UILabel>(root, "Title");
        league.matchSubTitleLabel = Add<UILabel>(root, "SubTitle");
        league.menuItemsWidget = Child(root, "Items");
        league.leaguaeTeamsRankingArray = Enumerable.Range(1, 12).Select(i =>
        {
            GameObject row = Child(league.menuItemsWidget, "Row" + i);
            Add<UISprite>(row, "Flag");
            foreach (string column in new[] { "Wins", "Losses", "Draws", "Points", "Name" }) Add<UILabel>(row, column);
            return row;
        }).ToArray();
        return root;
    }

    /// <summary>
    /// Score holds the names, the goal label and the flags, while Bars holds the possession, pass
    /// and attack sliders. The coin label counts up and the win bonus is localized.
    /// </summary>
    public static GameObject MatchEndMenu()
    {
        GameObject root = new GameObject("MatchEndMenu");
        MatchEndMenuScript end = root.AddComponent<MatchEndMenuScript>();
        end.score = Child(root, "Score");
        end.buttons = Child(root, "Buttons");
        end.bars = Child(root, "Bars");
        end.effects = Child(root, "Effects");
        end.coinLabel = Counting(root, "Coins");
        end.winBonusLabel = Localized(root, "WinBonus");
        end.team1Name = Add<UILabel>(end.score, "Team1Name");
        end.team2Name = Add<UILabel>(end.score, "Team2Name");
        end.goalLabel = Add<UILabel>(end.score, "Goals");
        end.team1flag = Add<UISprite>(end.score, "Team1Flag");
        end.team2flag = Add<UISprite>(end.score, "Team2Flag");
        end.poss = Add<UISlider>(end.bars, "Possession");
        end.pass = Add<UISlider>(end.bars, "Passes");
        end.attack = Add<UISlider>(end.bars, "Attack");
        return root;
    }

    /// <summary>
    /// Each price label is a child named Price under its own Buy object, and the two materials are
    /// new Material objects.
    /// </summary>
    public static GameObject GymMenu()
    {
        GameObject root = new GameObject("PlayerGymMenu");
        PlayerGymMenuScript gym = root.AddComponent<PlayerGymMenuScript>();
        gym.playerName = Add<UILabel>(root, "PlayerName");
        gym.playerNationality = Add<UISprite>(root, "Nationality");
        gym.totalCoins = Add<UILabel>(root, "TotalCoins");
        gym.buyStaminaLabel = Add<UILabel>(Child(root, "BuySpeed"), "Price");
        gym.buyStrengthLabel = Add<UILabel>(Child(root, "BuyAttack"), "Price");
        gym.buyKickLabel = Add<UILabel>(Child(root, "BuyKick"), "Price");
        gym.player_current_staminaValue = Add<UILabel>(root, "Speed");
        gym.player_current_strengthValue = Add<UILabel>(root, "Attack");
        gym.player_current_kickValue = Add<UILabel>(root, "Kick");
        gym.speedFore = Add<UISprite>(root, "SpeedBar");
        gym.attackFore = Add<UISprite>(root, "AttackBar");
        gym.powerFore = Add<UISprite>(root, "KickBar");
        gym.playerMat = new Material();
        gym.opponentMat = new Material();
        return root;
    }

    public static GameObject CustomizationMenu()
    {
        // Tagged playerCustomMenu. The skin, uniform and shoe widgets nest under Edit, the two
        // uniform packs nest under Uniforms, and the performance labels and sliders sit under
        // Main.
        GameObject root = new GameObject("PlayerCustomizationMenu") { tag = "playerCustomMenu" };
        playerCustomizationSelectionmenu menu = root.AddComponent<playerCustomizationSelectionmenu>();
        menu.clubName = Add<UILabel>(root, "ClubName");
        menu.team1Logo = Add<UISprite>(root, "Logo");
        menu.playerShirt = new Material();
        menu.playerShort = new Material();
        menu.playerSkin = new Material();
        menu.playerShoes = new Material();
        menu.mainWidget = Child(root, "Main");
        menu.editWidget = Child(root, "Edit");
        menu.skinWidget = Child(menu.editWidget, "Skins");
        menu.uniformWidget = Child(menu.editWidget, "Uniforms");
        menu.shoesWidget = Child(menu.editWidget, "Shoes");
        menu.uniformPack1 = Child(menu.uniformWidget, "Pack1");
        menu.uniformPack2 = Child(menu.uniformWidget, "Pack2");
        menu.buyPerformanceLabel = Add<UILabel>(Child(menu.mainWidget, "BuyPerformance"), "Price");
        menu.player_current_performance = Add<UILabel>(menu.mainWidget, "Performance");
        menu.currentPerformance = Add<UISlider>(menu.mainWidget, "Current");
        menu.nextPerformance = Add<UISlider>(menu.mainWidget, "Next");
        return root;
    }

    public static GameObject TutorialMenu()
    {
        GameObject root = new GameObject("TutorialMenu");
        TutorialMenuManager tutorial = root.AddComponent<TutorialMenuManager>();
        tutorial.crossButton = Child(root, "Cross");
        tutorial.leftJabButton = Child(root, "Jab");
        tutorial.upperCutRightWidget = Child(root, "UpperCutRight");
        tutorial.upperCutLeftWidget = Child(root, "UpperCutLeft");
        tutorial.closeButton = Child(root, "Close");
        tutorial.leftActionButton = Child(root, "LeftAction");
        tutorial.rightActionButton = Child(root, "RightAction");
        tutorial.instructionLabel = Localized(Child(root, "Panel"), "Instruction");
        tutorial.instructionLabel.gameObject.AddComponent<TypewriterEffect>();
        return root;
    }

    /// <summary>
    /// The Animation component is what EnemyAnimationScript finds with GetComponentInChildren and
    /// plays Idle on.
    /// </summary>
    public static GameObject Opponent()
    {
        GameObject opponent = new GameObject("Opponent");
        opponent.AddComponent<Animation>();
        return opponent;
    }

    /// <summary>
    /// The objects a pitch holds, for the example and the tests to reach.
    /// </summary>
    public class Pitch
    {
        public CoreGame core;
        public Camera_Script camera;
        public Ball ball;
        /// <summary>
        /// players and opponents hold the two outfield scripts of each side, in build order.
        /// </summary>
        public Player[] players, opponents;
        public GoalKeeper keeper, opponentKeeper;
        public Area area;
        public GameObject crowd;
    }

    /// <summary>
    /// The ball exists before the camera points at it, and the keeper exists before the area takes
    /// it. The outfield tags PlayerTeam1 and OponentTeam are what CoreGame's Awake searches for, so
    /// its players and opponents arrays pick up these four objects.
    /// </summary>
    public static Pitch BuildPitch()
    {
        Pitch pitch = new Pitch();
        pitch.crowd = new GameObject("Crowd") { tag = "Crowd" };
        new GameObject("ShadowBall") { tag = "ShadowBall" };
        new GameObject("PlayerSelected") { tag = "PlayerSelected" }.AddComponent<RotateSelector>();
        GameObject ball = new GameObject("Ball") { tag = "Ball" };
        ball.transform.position = new Vector3(0, 0.11f, 0);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.2f;
        ball.AddComponent<AudioSource>();
        pitch.ball = ball.AddComponent<Ball>();
        // Names come from the tag and x, giving PlayerTeam1_-5, PlayerTeam1_6, OponentTeam_3 and
        // OponentTeam_10; the distinct x values keep the names distinct within a side.
        pitch.players = new[] { Outfield("PlayerTeam1", -5, 0), Outfield("PlayerTeam1", 6, 12) };
        pitch.opponents = new[] { Outfield("OponentTeam", 3, 4), Outfield("OponentTeam", 10, -8) };
        // The keepers stand at x 0, with the own keeper at z -40 and the opponent's keeper at z
        // 40.
        pitch.keeper = Keeper("GoalKeeper", -40);
        pitch.opponentKeeper = Keeper("GoalKeeper_Opponent", 40);
        GameObject area = new GameObject("Area");
        // The area sits at z -36, four units in front of the own keeper at -40, and is given that
        // keeper.
        area.transform.position = new Vector3(0, 0, -36);
        pitch.area = area.AddComponent<Area>();
        pitch.area.goalkeeper = pitch.keeper;
        // The camera object is tagged MainCamera and carries both CoreGame and Camera_Script. The
        // camera's ball and sphere fields point at the same Ball.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(15, 7, 0);
        camera.AddComponent<Camera>();
        pitch.core = camera.AddComponent<CoreGame>();
        pitch.camera = camera.AddComponent<Camera_Script>();
        pitch.camera.ball = pitch.camera.sphere = pitch.ball;
        pitch.camera.target = ball.transform;
        new GameObject("Debug").AddComponent<Testing>().coreGame = pitch.core;
        return pitch;
    }

    static Player Outfield(string tag, float x, float z)
    {
        GameObject player = new GameObject(tag + "_" + x) { tag = tag };
        player.transform.position = new Vector3(x, 0, z);
        player.AddComponent<Animator>();
        // The collider is added before Player, whose Awake records its 1.8 height as
        // originalCapsuleHeight.
        player.AddComponent<CapsuleCollider>().height = 1.8f;
        Player script = player.AddComponent<Player>();
        // nodeBall is a child at local (0, 1.2, 0.3), so it moves with the player.
        script.nodeBall = Child(player, "NodeBall").transform;
        script.nodeBall.localPosition = new Vector3(0, 1.2f, 0.3f);
        return script;
    }

    static GoalKeeper Keeper(string tag, float z)
    {
        GameObject keeper = new GameObject(tag) { tag = tag };
        // The position is set before GoalKeeper is added, so the initial_Position its Awake copies
        // is this z.
        keeper.transform.position = new Vector3(0, 0, z);
        keeper.AddComponent<Animator>();
        keeper.AddComponent<CapsuleCollider>();
        GoalKeeper script = keeper.AddComponent<GoalKeeper>();
        script.hand_bone = Child(keeper, "Hand").transform;
        script.hand_bone.localPosition = new Vector3(0.4f, 1.5f, 0.2f);
        return script;
    }
}
