// The game's scenes as the engine would load them: each builds its objects with the inspector
// values that its scripts read. The persistent managers live in scene 0. Art and sounds are blank
// placeholders; the story levels are read from the level files shipped with the game.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Base address of the score server. The builders append "version", "classic" and "survival" to
    /// it, and they run only on a scene load after Register has stored it.
    /// </summary>
    static string serverUrl;

    /// <summary>
    /// Binds each name used by Application.LoadLevel to its builder. The index 3 that MainMenuScene
    /// gives FullScreen is marked as endGameScene, the fourth entry here, so reordering these lines
    /// needs that index changed with them.
    /// </summary>
    public static void Register(string scoreServerUrl)
    {
        serverUrl = scoreServerUrl;
        EngineHost.AddScene("mainMenu", MainMenuScene);
        EngineHost.AddScene("modMenu", ModMenuScene);
        // gameScene and StoryGameScene share one builder and differ only in GameField.story, which
        // Board.OfferMore reads when it chooses between turns and seconds.
        EngineHost.AddScene("gameScene", () => GameScene(false));
        EngineHost.AddScene("endGameScene", EndGameScene);
        EngineHost.AddScene("achivments", AchievementsScene);
        EngineHost.AddScene("howToPlay", HowToPlayScene);
        EngineHost.AddScene("levelsMenu", LevelsMenuScene);
        EngineHost.AddScene("levelDescription", LevelDescriptionScene);
        EngineHost.AddScene("StoryGameScene", () => GameScene(true));
        EngineHost.AddScene("StatisticsScene", () => { });
    }

    /// <summary>
    /// Parents before setting the active flag. A child created active under an inactive parent
    /// stays hidden until that parent is shown.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text Txt(GameObject parent, string name, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A null click leaves the button without listeners, for buttons whose actions
    /// DialogBox.SetButton sets later. A null label adds no Text child, so SetButton finds no label
    /// to write a title into.
    /// </summary>
    static Button Btn(GameObject parent, string name, UnityAction click, string label = null)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        if (click != null) b.onClick.AddListener(click);
        if (label != null) Txt(b.gameObject, "Text", label);
        return b;
    }

    static RectTransform Rect(GameObject parent, string name, float width = 100)
    {
        RectTransform t = (RectTransform)Obj(name, parent).transform;
        t.rect = new UnityEngine.Rect(0, 0, width, width);
        return t;
    }

    /// <summary>A private inspector field.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField finds only non-public instance fields declared on the runtime type itself, by
        // exact name. If the script renames the field, GetField returns null and SetValue throws a
        // NullReferenceException, which stops the scene build.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Scene 0, built first, with the persistent managers before the menu canvas. When mainMenu
    /// loads again, the Awake guards of BackButtonHelper, LevelConstructor, LevelsLoader and
    /// LoadingScreen destroy their new copies, so the first-built instances stay.
    /// </summary>
    static void MainMenuScene()
    {
        MarketObject();
        Obj("DialogBoxManager").AddComponent<DialogBoxManager>().DialogBoxPrefab = EngineHost.Prefab(DialogBoxPrefab);
        Obj("FluryMeneger").AddComponent<FluryMeneger>();
        Obj("PlayerState").AddComponent<PlayerState>();
        Obj("LevelConstructor").AddComponent<LevelConstructor>();
        // Each .json file in the levels folder beside the program becomes a level, sorted by path
        // as strings, so level10.json comes before level2.json. The position is the level index
        // that LevelsMenu and LevelProgress use. A missing folder makes Directory.GetFiles throw.
        Obj("LevelsLoader").AddComponent<LevelsLoader>().levelsAsset = new LevelsLoader.LevelsAsset
        {
            levels = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "levels"), "*.json").OrderBy(f => f)
                .Select(f => new LevelsLoader.LevelAsset { levelData = new TextAsset(File.ReadAllText(f)) }).ToArray()
        };
        Obj("NewVersionChecker").AddComponent<NewVersionChecker>().versionUrl = serverUrl + "version";
        LoadingScreen loading = Obj("LoadingScreen").AddComponent<LoadingScreen>();
        // The overlay starts hidden: ShowLoadingScreen turns it on before a load and
        // OnLevelWasLoaded turns it off after.
        loading.overlay = Obj("Overlay", loading.gameObject, false);
        Txt(loading.overlay, "Loading", "Loading...");
        Obj("SwipeController").AddComponent<SwipeController>();
        GameObject music = Obj("MusicPlayer");
        music.AddComponent<AudioSource>();
        MusicPlayer player = music.AddComponent<MusicPlayer>();
        player.winSound = Clip("win");
        player.gameFailedSound = Clip("game failed");
        player.buttonSound = Clip("button");
        player.backButtonSound = Clip("back button");
        player.glassBreakSound = Clip("glass break");
        Obj("BackButtonHelper").AddComponent<BackButtonHelper>();
        Obj("ADVT").AddComponent<ADVT>();
        Obj("FullScreen").AddComponent<FullScreen>().sceneToShow = new[] { 3 }; // endGameScene
        Obj("Istata").AddComponent<Istata>();
        Obj("GCCollector").AddComponent<GCCollector>();
        Obj("FpsLimit").AddComponent<FpsLimit>();
        Obj("AdsManager").AddComponent<AdsManager>();

        GameObject canvas = Obj("MainMenuCanvas");
        MainMenu menu = canvas.AddComponent<MainMenu>();
        GameObject logo = Obj("Logo", canvas);
        logo.AddComponent<GUITexture>().pixelInset = new UnityEngine.Rect(10, 10, 300, 100);
        logo.AddComponent<GUITextureScaler>();
        Btn(canvas, "Classic", menu.OnClassicButton);
        Btn(canvas, "Survival", menu.OnSurvivalButton);
        Btn(canvas, "Story", menu.OnStoryButton);
        Btn(canvas, "Help", menu.OnHelpButton);
        Btn(canvas, "Achievements", menu.OnAchievmentsButton);
        Btn(canvas, "Stats", menu.OnStatButton);
        Btn(canvas, "Store", menu.OnPurchasesButton);
    }

    /// <summary>
    /// The market root stays active but invisible, with CanvasGroup alpha 0 and input and raycasts
    /// off, so its buttons take no clicks while the group stays this way. Market and PurchasesMenu
    /// share this root, and the store dialog starts inactive under it.
    /// </summary>
    static void MarketObject()
    {
        GameObject root = Obj("Market");
        CanvasGroup group = root.AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = group.blocksRaycasts = false;
        Market market = root.AddComponent<Market>();
        market.itemIcon = new Sprite();
        market.Bonus1 = new Sprite();
        market.Bonus2 = new Sprite();
        market.Bonus3 = new Sprite();
        market.pm = root.AddComponent<PurchasesMenu>();
        GameObject dialog = Obj("StoreDialog", root, false);
        StoreDialog store = market.pm.storeDialog = dialog.AddComponent<StoreDialog>();
        // Message and purchasebleItem are private, so they go through Set and must keep these
        // exact names.
        Set(store, "Message", Txt(dialog, "Balance"));
        store.layout = Rect(dialog, "Layout");
        Set(store, "purchasebleItem", EngineHost.Prefab(PurchaseRowPrefab));
        Btn(root, "Goods", () => market.pm.Show(false));
        Btn(root, "CoinPacks", () => market.pm.Show(true));
        Btn(root, "CloseStore", market.HideMarket);
    }

    /// <summary>
    /// Row prefab for the store dialog's list. Its Cost text sits inside the Buy button, whose
    /// click goes to the row's own PurchaseMenuItem.
    /// </summary>
    static GameObject PurchaseRowPrefab()
    {
        GameObject row = Obj("PurchaseItem");
        PurchaseMenuItem item = row.AddComponent<PurchaseMenuItem>();
        item.Title = Txt(row, "Title");
        item.Description = Txt(row, "Description");
        item.Icon = Obj("Icon", row).AddComponent<Image>();
        item.Cost = Txt(Btn(row, "Buy", item.OnBuyButton).gameObject, "Cost");
        return row;
    }

    /// <summary>
    /// Both panels are built inactive, and DialogBoxController holds them with an empty animator
    /// controller. DialogBoxPanel's negative button is CloseButton, which has no label Text, so a
    /// title passed for it is never shown. The wide panel's NegativeButton gets an empty label that
    /// SetButton fills.
    /// </summary>
    static GameObject DialogBoxPrefab()
    {
        GameObject root = Obj("DialogBox");
        DialogBoxController controller = root.AddComponent<DialogBoxController>();
        controller.destroyDialogBoxController = new RuntimeAnimatorController();
        controller.DialogBoxPanel = DialogPanel(root, "DialogBoxPanel", "CloseButton", null);
        controller.DialogBoxWidePanel = DialogPanel(root, "DialogBoxWidePanel", "NegativeButton", string.Empty);
        return root;
    }

    /// <summary>
    /// Each panel carries its own Animator and DialogBox. The positive button always gets an empty
    /// label Text for its title, and buildDialog hides that button when the title is empty.
    /// </summary>
    static GameObject DialogPanel(GameObject root, string name, string negativeButton, string negativeLabel)
    {
        GameObject panel = Obj(name, root, false);
        panel.AddComponent<Animator>();
        DialogBox box = panel.AddComponent<DialogBox>();
        box.title = Txt(panel, "Title");
        box.message = Txt(panel, "Message");
        box.positiveButton = Btn(panel, "PositiveButton", null, string.Empty);
        box.negativeButton = Btn(panel, negativeButton, null, negativeLabel);
        return panel;
    }

    /// <summary>
    /// Score tables come from serverUrl plus "classic" or "survival", the same addresses
    /// EndGameScene posts to. The help container starts hidden.
    /// </summary>
    static void ModMenuScene()
    {
        GameObject canvas = Obj("ModMenuCanvas");
        ModMenu menu = canvas.AddComponent<ModMenu>();
        menu.GetHighscoreUrlClassic = serverUrl + "classic";
        menu.GetHighscoreUrlSurvival = serverUrl + "survival";
        menu.ScoreContainer = Obj("ScoreContainer", canvas);
        menu.scoreBoard = Rect(menu.ScoreContainer, "ScoreBoard", 400);
        menu.indicatorText = Txt(menu.scoreBoard.gameObject, "Indicator");
        menu.scoreTable = Txt(menu.scoreBoard.gameObject, "ScoreTable");
        Btn(menu.ScoreContainer, "Left", menu.OnSwitchTableButtonLeft);
        Btn(menu.ScoreContainer, "Right", menu.OnSwitchTableButtonRight);
        menu.HelpContainer = Obj("HelpContainer", canvas, false);
        menu.HelpTitle = Obj("HelpTitle", menu.HelpContainer).AddComponent<LocalizedText>();
        Btn(menu.HelpContainer, "HideHelp", menu.OnHideHelpButton);
        Btn(canvas, "Play", menu.OnPlayButton);
        Btn(canvas, "Back", menu.OnBackButton);
    }

    /// <summary>
    /// Eight rows of eight empty gem objects. GameField.MarkRandomLine treats any direct child as a
    /// row and marks all its children. So the ice cell goes inside the first gem and MarkTimer is
    /// only a component, which keeps the field's direct children exactly the eight rows.
    /// </summary>
    static void GameScene(bool story)
    {
        GameObject field = Obj("GameField");
        GameField gameField = field.AddComponent<GameField>();
        gameField.story = story;
        for (int r = 0; r < 8; r++)
        {
            GameObject row = Obj("Row" + r, field);
            for (int c = 0; c < 8; c++) Obj("Gem" + c, row);
        }
        GameObject ice = Obj("IceCell", field.transform.GetChild(0).GetChild(0).gameObject);
        // Board.Start counts IceCell objects when the scene starts. This single cell makes
        // frozenCellsTotal 1, so the board's break succeeds once and then returns false.
        ice.AddComponent<IceCell>();
        Obj("Ice", ice).AddComponent<MeshRenderer>();
        // The first hint timer. GameField.FreezeGame(false) adds another each time the field is
        // unfrozen.
        field.AddComponent<MarkTimer>().gf = gameField;

        GameObject hud = Obj("Hud");
        InAppManager boosters = hud.AddComponent<InAppManager>();
        boosters.prolongate = Btn(hud, "Prolongate", boosters.OnProlongateButton, "0");
        boosters.Hummer = Btn(hud, "Hummer", boosters.OnHummerButton, "0");
        boosters.freeMove = Btn(hud, "FreeMove", boosters.OnFreeMoveButton, "0");
        foreach (Button b in new[] { boosters.prolongate, boosters.Hummer, boosters.freeMove }) b.gameObject.AddComponent<Image>();
        GameObject turns = Obj("TurnsLeft", hud);
        // Counter.Update writes turnsLeft, 30 by default, into this object's Text every frame, so
        // the Text must stay on the same object.
        turns.AddComponent<Text>();
        turns.AddComponent<Counter>();
        GameObject seconds = Obj("SecondsLeft", hud);
        seconds.AddComponent<Text>();
        seconds.AddComponent<Timer>();
        Obj("DialogManager").AddComponent<DialogManager>();
        // Board is added last. Program's score, break, offer and end actions find it by type, and
        // only game scenes have one.
        Obj("Board").AddComponent<Board>();
    }

    /// <summary>
    /// The score label, count, name field and stars start hidden. ScoresMessage, ScoresCount and
    /// ShareToServerButton are private and are set through Set by these exact names.
    /// </summary>
    static void EndGameScene()
    {
        GameObject canvas = Obj("EndGameCanvas");
        EndGameMenu menu = canvas.AddComponent<EndGameMenu>();
        menu.postURIc = serverUrl + "classic";
        menu.postURIs = serverUrl + "survival";
        menu.secretKEY = "score-key";
        menu.title = Txt(canvas, "Title");
        menu.message = Txt(canvas, "Message");
        Set(menu, "ScoresMessage", Txt(canvas, "ScoresMessage", "Your score:", false));
        Set(menu, "ScoresCount", Txt(canvas, "ScoresCount", string.Empty, false));
        menu.nameField = Obj("NameField", canvas, false).AddComponent<InputField>();
        menu.starContainer = Obj("Stars", canvas, false);
        menu.star1 = Obj("Star1", menu.starContainer, false).AddComponent<Image>();
        menu.star2 = Obj("Star2", menu.starContainer, false).AddComponent<Image>();
        menu.star3 = Obj("Star3", menu.starContainer, false).AddComponent<Image>();
        menu.LevelCompleteButton = Btn(canvas, "LevelComplete", menu.OnLevelCompleteButton, string.Empty);
        Set(menu, "ShareToServerButton", Btn(canvas, "Share", menu.OnSharedButton));
        Btn(canvas, "Close", menu.OnCloseButton);
        Btn(canvas, "Store", menu.ShowMarket);
        Obj("Fireworks");
    }

    static void AchievementsScene()
    {
        GameObject canvas = Obj("AchievmentsCanvas");
        AchievmentsMenu menu = canvas.AddComponent<AchievmentsMenu>();
        // Nine achievements built from GemsAssets goods. Each id is the store item whose balance
        // GemsAchivment.isLocked reads, so locks follow the store inventory rather than this list.
        menu.gameAchivments = new[] { GemsAssets.Achievment1Good, GemsAssets.Achievment2Good, GemsAssets.Achievment3Good,
            GemsAssets.Achievment4Good, GemsAssets.Achievment5Good, GemsAssets.Achievment6Good, GemsAssets.Achievment7Good,
            GemsAssets.Achievment8Good, GemsAssets.Achievment9Good }
            .Select(g => new GemsAchivment { achivmentName = g.Name, description = g.Description, id = g.ItemId }).ToArray();
        menu.AchievmentItemPrefab = EngineHost.Prefab(() =>
        {
            GameObject row = Obj("AchievmentItem");
            AhievmentsMenuItem item = row.AddComponent<AhievmentsMenuItem>();
            // The whole row is a button whose click goes to that row's AhievmentsMenuItem.
            row.AddComponent<Button>().onClick.AddListener(item.OnClick);
            item.name = Txt(row, "Name");
            item.description = Txt(row, "Description");
            item.locked = Txt(row, "Locked");
            return row;
        });
        menu.count = Txt(canvas, "BonusScore");
        menu.ScrollableAreaRectTransform = Rect(canvas, "ScrollArea");
        menu.layout = Rect(menu.ScrollableAreaRectTransform.gameObject, "Layout");
        menu.Blender = Obj("Blender", canvas);
        menu.Crystals = Enumerable.Range(1, 9).Select(i => Obj("Crystal" + i, canvas).AddComponent<Image>().gameObject).ToArray();
        menu.CrystalActive = new Sprite { name = "crystal active" };
        Btn(canvas, "Back", menu.OnBackButton);
    }

    static void HowToPlayScene()
    {
        GameObject canvas = Obj("HelpCanvas");
        HelpMenu help = canvas.AddComponent<HelpMenu>();
        help.Board = Rect(canvas, "Board", 480).gameObject;
        help.Container = Obj("Container", help.Board);
        string[] slides = { "Swap two neighbouring gems to line up three or more of one colour.",
            "Classic: the best score in 30 turns. Survival: the best score in 100 seconds.",
            "Story: reach each level's targets to earn up to three stars." };
        // Only Slide1 starts active (i == 0); the other slides start hidden.
        for (int i = 0; i < slides.Length; i++) Txt(Obj("Slide" + (i + 1), help.Container, i == 0), "Text", slides[i]);
        Btn(canvas, "Next", help.OnNextButton);
        Btn(canvas, "Back", help.OnBackButton);
        Btn(canvas, "Exit", help.OnExitButton);

        HelpScreen screen = Obj("HelpScreen").AddComponent<HelpScreen>();
        // HelpScreen's arrays keep matching sizes: eight texts with eight text rects, and three
        // pictures with three picture rects. numberOfScreens is 5.
        screen.numberOfScreens = 5;
        screen.texts = new[] { "Swap neighbouring gems.", "Three of one colour in a line are a match.", "Longer lines give more points.",
            "Classic lasts 30 turns.", "Survival lasts 100 seconds.", "Story levels have targets.",
            "Boosters add turns or time, smash a gem or give a free move.", "Spend golden coins in the store." };
        screen.textRects = new UnityEngine.Rect[8];
        screen.pictures = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
        screen.PicRects = new UnityEngine.Rect[3];
        screen.textStyle = new GUIStyle { fontSize = 14 };
        screen.buttonStyle = new GUIStyle { fontSize = 18 };
        // The title picture and the three backgrounds are one shared Texture2D instance.
        screen.titlePic = screen.helpBkg1 = screen.helpBkg2 = screen.helpBkg3 = new Texture2D();
    }

    static void LevelsMenuScene()
    {
        GameObject canvas = Obj("LevelsCanvas");
        LevelsMenu menu = canvas.AddComponent<LevelsMenu>();
        menu.layout = Rect(canvas, "Layout");
        // Button prefab that LevelsMenu.Start clones once for each opened level. The click goes to
        // OnBuutonPressed, and LevelsMenu sets the button's callback to its level selection.
        menu.levelButtonPrefab = EngineHost.Prefab(() =>
        {
            GameObject g = Obj("LevelButton");
            LeveButton button = g.AddComponent<LeveButton>();
            g.AddComponent<Button>().onClick.AddListener(button.OnBuutonPressed);
            Txt(g, "Text");
            button.stars = new[] { Obj("Star1", g), Obj("Star2", g), Obj("Star3", g) };
            return g;
        });
        Btn(canvas, "Back", menu.OnBackButton);
    }

    static void LevelDescriptionScene()
    {
        // Play starts the level that LevelsMenu loaded into LevelConstructor before opening this
        // scene. LevelConstructor.instance must already exist, because the method is bound when
        // the scene is built.
        Btn(Obj("LevelDescriptionCanvas"), "Play", LevelConstructor.instance.loadGameScene);
    }
}
