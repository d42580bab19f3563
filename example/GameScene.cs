// The host's part of what Unity does when it loads the game's scene: the objects, their scripts
// and the references between them, built in code. Nothing here decides game logic.
using System.Collections.Generic;
using Data;
using Model.BuyPremium;
using SharedEffect;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder helper below only creates objects and components and links their fields. Child
/// order matters because other code reads children by index, e.g. a window's panel and a button's
/// label at index 0, and because Find matches names in that order.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Builds the whole scene under one inactive root: Managers (Control first, so its Awake runs
    /// first), UI and the inactive Prefabs holder. Windows start closed.
    /// </summary>
    public static GameObject Build()
    {
        // The root stays inactive while everything is added. Unity then defers each component's
        // Awake and OnEnable until the root is activated, so every script starts with its fields
        // already linked.
        var root = new GameObject("Scene");
        root.SetActive(false);
        GameObject managers = Add("Managers", root);
        GameObject ui = Add("UI", root);
        GameObject prefabs = Add("Prefabs", root);
        // Templates sit under this holder, which stays inactive even once the root is active, so
        // they never run. Their users make copies with Instantiate and parent them elsewhere, as
        // InventoryLayout does with its line template.
        prefabs.SetActive(false);

        var control = Add("Control", managers).AddComponent<Control>();
        // The game data is given to Control before any Awake runs, so scripts that read it on
        // start find it set.
        control.data = new GameData();
        // Unity's serializer leaves no serialized string null: a scene's data has an empty version.
        control.data.GeneralInfo.LastLoadedVersion = string.Empty;
        Add("TimeHelper", managers).AddComponent<TimeHelper>();
        Add("LocalizationText", managers).AddComponent<LocalizationText>();
        Add("InternetRequest", managers).AddComponent<InternetRequest>();
        // The report script gets its GoogleAnalyticsV3 reference here; that component sits on a
        // sibling object under Managers.
        var analytics = Add("GAPeriodicReport", managers).AddComponent<GAPeriodicReport>();
        analytics.googleAnalytics = Add("GoogleAnalytics", managers).AddComponent<GoogleAnalyticsV3>();
        GameObject music = Add("Music", managers);
        // MusicControl and the AudioSource it plays share one object.
        music.AddComponent<MusicControl>().music = music.AddComponent<AudioSource>();
        Add("AscensionSkillManager", managers).AddComponent<AscensionSkillManager>();
        Add("SharedEffects", managers).AddComponent<SharedEffectModel>();
        GameObject store = Add("Store", managers);
        // Store stays inactive, so the BuyPremiumEventHandler added to it near the end does not
        // Awake when the root is activated.
        store.SetActive(false);
        // Each of these helpers gets its own object under Statics and has no references to fill.
        GameObject statics = Add("Statics", managers);
        Add("StringUtils", statics).AddComponent<StringUtils>();
        Add("TimeUtility", statics).AddComponent<TimeUtility>();
        Add("SpellActiveDurationComposite", statics).AddComponent<SpellActiveDurationComposite>();
        Add("SpellCooldownComposite", statics).AddComponent<SpellCooldownComposite>();
        Add("SpellDefinitionComposite", statics).AddComponent<SpellDefinitionComposite>();
        Add("SpellNameComposite", statics).AddComponent<SpellNameComposite>();
        Add("SpellPowerComposite", statics).AddComponent<SpellPowerComposite>();
        Add("SpellTimeLeftComposite", statics).AddComponent<SpellTimeLeftComposite>();

        // Main screen.
        ui.AddComponent<ScaleToScreen>();
        // WorkerLayout receives the worker panel template, built under the inactive Prefabs
        // holder.
        Add("Workers", ui).AddComponent<WorkerLayout>().workerPanel = WorkerPanelPrefab(prefabs);
        GameObject notification = Add("Notification", ui);
        notification.AddComponent<Image>();
        var motion = notification.AddComponent<InAndOutMotion>();
        motion.deltaPosition = -100;
        // The motion starts disabled, so it does nothing until other code enables it.
        motion.enabled = false;
        notification.AddComponent<HideOnClickOutside>();
        var notice = notification.AddComponent<AchievementNotification>();
        notice.motionScript = motion;
        // The notification's text is a child of the notification, and the motion script is the one
        // added to the notification just above.
        notice.notificationText = Label(notification, "Text", string.Empty);
        Text bonus = Label(ui, "Bonus", string.Empty);
        // The script and the Text it writes to sit on the same object.
        bonus.gameObject.AddComponent<AchievementBonus>().bonus = bonus;
        Text copyright = Label(ui, "Copyright", string.Empty);
        copyright.gameObject.AddComponent<CopyrightText>().copyright = copyright;
        // Menu stays empty until every window exists, because each menu button needs a reference
        // to the window it opens.
        GameObject menu = Add("Menu", ui);

        // Windows, each a backdrop that closes on a click outside its panel.
        GameObject upgradeWindow = Window("UpgradeWindow", ui);
        // Window adds Panel as its only child, so index 0 is the panel that holds the window's
        // contents.
        GameObject upgradePanel = upgradeWindow.transform.GetChild(0).gameObject;
        Add("Upgrades", upgradePanel).AddComponent<UpgradePanel>().upgradeColumnPrefab = UpgradeColumnPrefab(prefabs);
        // The multiplier slider goes in the same panel, after the upgrade list.
        MultiplierSlider(upgradePanel);

        GameObject achievementWindow = Window("AchievementWindow", ui);
        GameObject achievementList = Add("List", achievementWindow.transform.GetChild(0).gameObject);
        // The list object carries both the filling script and the vertical layout it fills.
        achievementList.AddComponent<AchievementList>().achievementPanelPrefab = AchievementPanelPrefab(prefabs);
        achievementList.AddComponent<VerticalListPanel>();

        GameObject skillWindow = Window("SkillWindow", ui);
        SkillContents(skillWindow.transform.GetChild(0).gameObject, prefabs);

        GameObject gemWindow = Window("GemWindow", ui);
        GameObject gemOptions = Add("Options", gemWindow.transform.GetChild(0).gameObject);
        gemOptions.AddComponent<BuyPremiumOptionList>().buyPremiumOptionPrefab = GemOptionPrefab(prefabs);
        gemOptions.AddComponent<CyvivikVerticalLayoutGroup>();

        GameObject inventoryWindow = Window("InventoryWindow", ui);
        InventoryContents(inventoryWindow.transform.GetChild(0).gameObject, prefabs);

        GameObject selectionWindow = Window("SelectionWindow", ui);
        GameObject choices = Add("Choices", selectionWindow.transform.GetChild(0).gameObject);
        choices.AddComponent<CyvivikVerticalLayoutGroup>();
        choices.AddComponent<ScaleWithActiveChildAmount>();
        // The manager lives under Managers but fills the Choices object inside the window. Its
        // template carries Text and Button on one object, because the manager reads the Text from
        // the clicked Button's own object.
        var selectionManager = Add("SelectionWindowManager", managers).AddComponent<SelectionWindowManager>();
        selectionManager.selectionLayout = choices.transform;
        selectionManager.selectionPrefab = Add("Choice", prefabs);
        selectionManager.selectionPrefab.AddComponent<Text>();
        selectionManager.selectionPrefab.AddComponent<Button>();

        GameObject newsLog = Window("NewsLog", ui);
        // The news log gets only a fixed title; no script is added to it here.
        Label(newsLog.transform.GetChild(0).gameObject, "Title", "What's New");

        GameObject confirmationWindow = Window("ConfirmationWindow", ui);
        GameObject confirmationPanel = confirmationWindow.transform.GetChild(0).gameObject;
        // The script goes on the window itself rather than the panel, so toggling its own object
        // opens and closes the whole backdrop.
        var confirmation = confirmationWindow.AddComponent<ConfirmationWindow>();
        confirmation.windowTitle = Label(confirmationPanel, "Title", string.Empty);
        confirmation.confirmationMessage = Label(confirmationPanel, "Message", string.Empty);
        // MakeButton returns the Button, so each click is routed straight to the window script.
        MakeButton(confirmationPanel, "Yes", "Yes").onClick.AddListener(confirmation.OnClickYes);
        MakeButton(confirmationPanel, "No", "No").onClick.AddListener(confirmation.OnClickNo);

        GameObject messageWindow = Window("MessageWindow", ui);
        GameObject messagePanel = messageWindow.transform.GetChild(0).gameObject;
        var message = messageWindow.AddComponent<MessageWindow>();
        message.windowTitle = Label(messagePanel, "Title", string.Empty);
        message.message = Label(messagePanel, "Message", string.Empty);
        MakeButton(messagePanel, "OK", "OK").onClick.AddListener(message.OnClickOk);

        // WindowManager gets these four windows. The upgrade, achievement, skill, gem and
        // inventory windows are linked to the menu buttons instead.
        var windows = Add("WindowManager", managers).AddComponent<WindowManager>();
        windows.MessageWindow = messageWindow;
        windows.ConfirmationWindow = confirmationWindow;
        windows.NewsLog = newsLog;
        windows.SelectionWindow = selectionWindow;

        // Buttons become Menu's children in this order and take the button names as their object
        // names, so "UI/Menu/Gems" reaches the gem button.
        MenuButton(menu, "Upgrades", upgradeWindow);
        MenuButton(menu, "Achievements", achievementWindow);
        MenuButton(menu, "Skills", skillWindow);
        GameObject gems = MenuButton(menu, "Gems", gemWindow);
        gems.AddComponent<HeartBeatEffect>();
        // HideIf receives one platform, the WebGL player.
        gems.AddComponent<HideIf>().platforms = new[] { RuntimePlatform.WebGLPlayer };
        MenuButton(menu, "Inventory", inventoryWindow);

        // The tutorial highlight: it lays a hidden button over its targets once started.
        GameObject tutorial = Add("Tutorial", ui);
        // The tutorial is inactive and starts with an empty target list. Its hidden button is a
        // normal MakeButton, so it has the usual Image and Label children.
        tutorial.SetActive(false);
        var highlight = tutorial.AddComponent<InteractWithOnlyOne>();
        highlight.targets = new List<GameObject>();
        highlight.parentTransform = tutorial.transform;
        highlight.hiddenButton = MakeButton(tutorial, "HiddenButton", string.Empty);
        highlight.hiddenButton.onClick.AddListener(highlight.OnClickHiddenButton);

        GameObject splash = Add("Splash", ui);
        splash.AddComponent<Image>();
        Label(splash, "Text", "Loading...");
        // The splash is built active and switched off last, with its Image and loading text
        // already in place. BlacksmithGUI gets the reference to it.
        splash.SetActive(false);

        var gui = Add("BlacksmithGUI", managers).AddComponent<BlacksmithGUI>();
        gui.splash = splash;
        // The handler is added to the inactive Store, so it runs only once Store is activated.
        gui.soomlaInitializerScript = store.AddComponent<BuyPremiumEventHandler>();
        gui.kongregateInitialiser = Add("Kongregate", managers).AddComponent<Kongregate>();
        // Program activates the returned root, which starts every Awake.
        return root;
    }

    /// <summary>
    /// The object at a path of names from the scene root, e.g. "UI/Menu/Gems". A name may end in
    /// [n] for the nth child of that name, counted from 0, as copies share their name.
    /// </summary>
    public static GameObject Find(GameObject root, string path)
    {
        Transform current = root.transform;
        // Each name in the path steps one level down from the current object. Paths start at the
        // root's children, so the root's own name is not part of a path.
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            // A part without a bracket keeps index 0 and takes the first child with that name.
            if (part.EndsWith("]") && part.Contains("["))
            {
                name = part.Substring(0, part.LastIndexOf('['));
                // For "Stop[2]", LastIndexOf('[') is 4 and the name is "Stop". The substring
                // starts at 5 with length 7 - 4 - 2 = 1, giving "2". An index that is not a number
                // makes int.Parse throw.
                index = int.Parse(part.Substring(name.Length + 1, part.Length - name.Length - 2));
            }
            Transform found = null;
            for (int i = 0; i < current.childCount && found == null; i++)
            {
                // index is decremented only when the name matches, because && short-circuits. So
                // with index 2, the first two "Stop" children are skipped and the third is taken.
                if (current.GetChild(i).gameObject.name == name && index-- == 0)
                {
                    found = current.GetChild(i);
                }
            }
            if (found == null)
            {
                // A part that matches no child, or an index past the number of same-named
                // children, ends the search with null.
                return null;
            }
            current = found;
        }
        return current.gameObject;
    }

    static GameObject Add(string name, GameObject parent)
    {
        var gameObject = new GameObject(name);
        // Passing false keeps the new object's local transform as it was created instead of
        // adjusting it to the parent's world position.
        gameObject.transform.SetParent(parent.transform, false);
        return gameObject;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        var label = Add(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button with an image and a label that lets the pointer through to the button.
    /// </summary>
    static Button MakeButton(GameObject parent, string name, string label)
    {
        GameObject gameObject = Add(name, parent);
        gameObject.AddComponent<Image>();
        // The label is the button's first child, which is why callers read its Text through
        // GetChild(0).
        Label(gameObject, "Label", label).gameObject.AddComponent<GraphicIgnoreRaycast>();
        return gameObject.AddComponent<Button>();
    }

    static GameObject Window(string name, GameObject parent)
    {
        // The backdrop's Image makes it a raycast target, so clicks outside the panel land on it
        // and can close the window.
        GameObject window = Add(name, parent);
        window.AddComponent<Image>();
        window.AddComponent<DeactivateOnClickOutside>();
        window.AddComponent<BringToFront>();
        Add("Panel", window).AddComponent<Image>();
        // The window is built open and deactivated last. Callers keep adding contents to its
        // inactive panel, and none of those scripts start until the window is opened.
        window.SetActive(false);
        return window;
    }

    static GameObject MenuButton(GameObject menu, string name, GameObject window)
    {
        GameObject button = Add(name, menu);
        button.AddComponent<Image>();
        // The hover colour is full red and green with 0.6 blue.
        button.AddComponent<HoverChangeColor>().imageColor = new Color(1, 1, 0.6f);
        // OpenWindow gets the window to open; the same helper serves the inventory's display mode
        // button.
        button.AddComponent<OpenWindow>().window = window;
        Label(button, "Label", name).gameObject.AddComponent<GraphicIgnoreRaycast>();
        // The object is returned so callers can add more components, as the gem button does.
        return button;
    }

    static GameObject WorkerPanelPrefab(GameObject prefabs)
    {
        GameObject panel = Add("WorkerPanel", prefabs);
        var workerPanel = panel.AddComponent<WorkerPanel>();

        GameObject action = Add("Action", panel);
        workerPanel.actionButton = action.AddComponent<ActionButton>();
        // The ActionButton's icon Image and Button sit on the same Action object. The Button's
        // click is routed to the ActionButton.
        workerPanel.actionButton.iconImage = action.AddComponent<Image>();
        workerPanel.actionButton.button = action.AddComponent<Button>();
        workerPanel.actionButton.button.onClick.AddListener(workerPanel.actionButton.OnClick);
        action.AddComponent<HoldToMultiClick>();
        // Each of the five worker sprite fields gets a new Sprite object, so none of them is null.
        workerPanel.actionButton.Miner = new Sprite();
        workerPanel.actionButton.Smelter = new Sprite();
        workerPanel.actionButton.Blacksmith = new Sprite();
        workerPanel.actionButton.Enchanter = new Sprite();
        workerPanel.actionButton.Merchant = new Sprite();

        Button left = MakeButton(panel, "Left", "<");
        workerPanel.leftButton = left.gameObject.AddComponent<LeftButton>();
        left.onClick.AddListener(workerPanel.leftButton.OnClick);

        Button selection = MakeButton(panel, "Selection", string.Empty);
        workerPanel.selectionButton = selection.gameObject.AddComponent<SelectionButton>();
        // The Text that shows the selection name is the label MakeButton put at child index 0.
        workerPanel.selectionButton.selectionName = selection.transform.GetChild(0).GetComponent<Text>();
        selection.onClick.AddListener(workerPanel.selectionButton.OnClick);

        Button right = MakeButton(panel, "Right", ">");
        workerPanel.rightButton = right.gameObject.AddComponent<RightButton>();
        right.onClick.AddListener(workerPanel.rightButton.OnClick);
        // The left button is linked to the right one only after both exist.
        workerPanel.leftButton.rightButton = workerPanel.rightButton;

        GameObject bar = Add("ProgressBar", panel);
        workerPanel.progressBar = bar.AddComponent<ProgressBar>();
        workerPanel.progressBar.shakeScript = bar.AddComponent<ShakeItUI>();
        // The fill Image is a child of the bar, so the bar's own object holds the ProgressBar and
        // ShakeItUI scripts.
        workerPanel.progressBar.fullProgressBar = Add("Fill", bar).AddComponent<Image>();

        Text progressMessage = Label(panel, "ProgressMessage", string.Empty);
        workerPanel.progressMessage = progressMessage.gameObject.AddComponent<ProgressMessage>();
        return panel;
    }

    static GameObject UpgradeColumnPrefab(GameObject prefabs)
    {
        // The button template is built first so the column template can hold a reference to it.
        // Both stay under the inactive holder.
        GameObject buttonPrefab = Add("UpgradeButton", prefabs);
        buttonPrefab.AddComponent<Image>();
        var upgradeButton = buttonPrefab.AddComponent<UpgradeButton>();
        upgradeButton.button = buttonPrefab.AddComponent<Button>();
        upgradeButton.button.onClick.AddListener(upgradeButton.OnClick);
        upgradeButton.upgradeName = Label(buttonPrefab, "Name", string.Empty);
        upgradeButton.definition = Label(buttonPrefab, "Definition", string.Empty);
        upgradeButton.cost = Label(buttonPrefab, "Cost", string.Empty);

        GameObject column = Add("UpgradeColumn", prefabs);
        var upgradeColumn = column.AddComponent<UpgradeColumn>();
        upgradeColumn.upgradeIcon = Add("Icon", column).AddComponent<Image>();
        // Buttons made from the template go under Layout; Icon shows the column's worker sprite.
        upgradeColumn.upgradeLayout = Add("Layout", column).transform;
        upgradeColumn.upgradeButtonPrefab = buttonPrefab;
        upgradeColumn.Miner = new Sprite();
        upgradeColumn.Smelter = new Sprite();
        upgradeColumn.Blacksmith = new Sprite();
        upgradeColumn.Enchanter = new Sprite();
        upgradeColumn.Merchant = new Sprite();
        return column;
    }

    static void MultiplierSlider(GameObject panel)
    {
        GameObject sliderObject = Add("Slider", panel);
        var slider = sliderObject.AddComponent<CustomSlider>();
        // The Area script and every stop refer to the same CustomSlider on the parent object.
        GameObject area = Add("Area", sliderObject);
        area.AddComponent<SliderEffectSizeExpander>().slider = slider;
        // Three sibling stops are made, set to 0, 0.5 and 1. They all share the name "Stop", so
        // Find reaches the middle one as "Stop[1]".
        foreach (float value in new[] { 0f, 0.5f, 1f })
        {
            var stop = Add("Stop", sliderObject).AddComponent<SliderControl>();
            stop.slider = slider;
            stop.valueToSet = value;
        }
    }

    static GameObject AchievementPanelPrefab(GameObject prefabs)
    {
        GameObject panel = Add("AchievementPanel", prefabs);
        var achievementPanel = panel.AddComponent<AchievementPanel>();
        achievementPanel.rank = Label(panel, "Rank", string.Empty);
        achievementPanel.description = Label(panel, "Description", string.Empty);
        achievementPanel.progressDescription = Label(panel, "Progress", string.Empty);
        // The progress bar is a bare Image child; the panel script fills it.
        achievementPanel.progressBar = Add("Bar", panel).AddComponent<Image>();
        return panel;
    }

    static void SkillContents(GameObject panel, GameObject prefabs)
    {
        // The skill window repeats the upgrade layout: a button template, a column template
        // holding it, and a panel script that makes columns from it.
        GameObject buttonPrefab = Add("SkillButton", prefabs);
        buttonPrefab.AddComponent<Image>();
        var skillButton = buttonPrefab.AddComponent<AscensionSkillButton>();
        skillButton.button = buttonPrefab.AddComponent<Button>();
        skillButton.button.onClick.AddListener(skillButton.OnClick);
        skillButton.info = Label(buttonPrefab, "Info", string.Empty);

        GameObject column = Add("SkillColumn", prefabs);
        var skillColumn = column.AddComponent<AscensionSkillColumn>();
        skillColumn.upgradeIcon = Add("Icon", column).AddComponent<Image>();
        skillColumn.upgradeLayout = Add("Layout", column).transform;
        skillColumn.upgradeButtonPrefab = buttonPrefab;
        skillColumn.Miner = new Sprite();
        skillColumn.Smelter = new Sprite();
        skillColumn.Blacksmith = new Sprite();
        skillColumn.Enchanter = new Sprite();
        skillColumn.Merchant = new Sprite();

        Add("Skills", panel).AddComponent<AscensionSkillPanel>().ascensionSkillColumnPrefab = column;
        Button modifier = MakeButton(panel, "Modifier", "+");
        var modifierButton = modifier.gameObject.AddComponent<AscensionSkillModifierButton>();
        // The modifier script writes to the button's own "+" label, read at child index 0.
        modifierButton.modifier = modifier.transform.GetChild(0).GetComponent<Text>();
        modifier.onClick.AddListener(modifierButton.OnClick);
        Text points = Label(panel, "Points", string.Empty);
        points.gameObject.AddComponent<AscensionSkillPoint>().point = points;
        GameObject progress = Add("Progress", panel);
        // Progress holds a label, a bar text and a bar image, all linked to one
        // AscensionSkillProgress.
        var skillProgress = progress.AddComponent<AscensionSkillProgress>();
        skillProgress.progress = Label(progress, "Label", string.Empty);
        skillProgress.progressBarText = Label(progress, "BarText", string.Empty);
        skillProgress.progressBarImage = Add("Bar", progress).AddComponent<Image>();
        Text definition = Label(panel, "Definition", string.Empty);
        definition.gameObject.AddComponent<AscensionSkillDefinition>().definition = definition;
    }

    static GameObject GemOptionPrefab(GameObject prefabs)
    {
        GameObject option = Add("GemOption", prefabs);
        option.AddComponent<Image>();
        var gemOption = option.AddComponent<BuyPremiumOption>();
        // The Button is created inline and only its click is routed; the option script gets no
        // reference to it.
        option.AddComponent<Button>().onClick.AddListener(gemOption.OnClick);
        gemOption.premiumAmount = Label(option, "Amount", string.Empty);
        gemOption.bonus = Label(option, "Bonus", string.Empty);
        gemOption.cost = Label(option, "Cost", string.Empty);
        return option;
    }

    static void InventoryContents(GameObject panel, GameObject prefabs)
    {
        GameObject items = Add("Items", panel);
        var inventory = items.AddComponent<InventoryLayout>();
        // The layout parents its lines under Items itself. The line template carries only a Text,
        // which InventoryLayout reads with GetComponent.
        inventory.itemLayout = items.transform;
        inventory.itemPrefab = Add("Line", prefabs);
        inventory.itemPrefab.AddComponent<Text>();
        items.AddComponent<ScaleWithChildAmount>();

        // The mode window is a plain child of the panel rather than a Window, so it has no
        // backdrop or click-outside closing. It starts inactive.
        GameObject modeWindow = Add("DisplayModeWindow", panel);
        var modes = modeWindow.AddComponent<InventoryDisplayModeWindow>();
        modes.classic = MakeButton(modeWindow, "Classic", "Classic");
        modes.classic.onClick.AddListener(modes.OnClassicClick);
        modes.Full = MakeButton(modeWindow, "Full", "Full");
        modes.Full.onClick.AddListener(modes.OnFullClick);
        modeWindow.SetActive(false);
        // A menu style button inside the panel opens the mode window through OpenWindow.
        MenuButton(panel, "DisplayMode", modeWindow);
    }
}
