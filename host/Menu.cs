/*
 * Builds the menu scene and the four prefabs that its behaviours open: the character store, the
 * achievement screen, the rare squid store and the free gift. Menu makes the camera first and
 * hangs Quit on it. It then makes Retry and RareSquidScene and stores each helper's returned
 * prefab in their fields. Each helper builds a live hierarchy with its own camera and turns the
 * root into a prefab through Prefab. Fill runs only after a behaviour's own fields are set,
 * because it fills fields that are still null with new placeholder objects; those named in its
 * call stay null.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
    /// <summary>
    /// LightGrey is shared by the side bar's Clicked, CharacterSelection and the store's character
    /// boxes; Dark tints every squid in the rare squid store.
    /// </summary>
    static readonly Color Dark = new Color(0.2f, 0.2f, 0.2f, 1), LightGrey = new Color(0.8f, 0.8f, 0.8f, 1);

    /// <summary>
    /// Scene 1, the menu. Buttons that only OnMouseDown reads (no code looks their tag up) carry a tag
    /// of their own (Music, Track, BgMusic, SoundEffects, BugReport, Web, Market, FreeGift,
    /// LimitedEdition), so that the start's "tap TAG" can reach them.
    /// </summary>
    static void Menu()
    {
        // Cam tags this camera MainCamera and places it at z -10.
        GameObject cam = Cam("Main Camera");
        Quit quit = cam.AddComponent<Quit>();

        // The splash layers (Quit fades them) and the background with its effects.
        quit.black = Sprite("Splash black", 0, 0);
        // Only the black layer is given a colour, fully opaque; the logo and white layers keep the
        // renderer's default colour.
        quit.black.color = new Color(0, 0, 0, 1);
        quit.logo = Sprite("Splash logo", 0, 0);
        quit.white = Sprite("Splash white", 0, 0);
        Transform bg = Obj("Background").transform;
        // z 20 puts the background 30 units from the camera at z -10, behind the sprites at z 0.
        bg.localPosition = new Vector3(0, 0, 20);
        Sprite("Fish", -4, 2, bg).gameObject.AddComponent<Fish>().moveSpeed = 0.5f;
        Sprite("Fish", 3, -3, bg).gameObject.AddComponent<Fish>().moveSpeed = 0.8f;
        // The bubble is built in the scene first and only then made a prefab, so Bubbles receives
        // a template rather than a live object.
        GameObject bubble = Prefab(Sprite("Bubble").gameObject);
        bubble.AddComponent<MoveDown>();
        bubble.AddComponent<Timer>().duration = 20;
        Obj("Bubbles", -6, 0, bg).AddComponent<Bubbles>().bub = bubble;
        GameObject effects = Obj("Background effects", 0, 0, bg);
        // Light rays and Sparkles start inactive, under the effects object that holds
        // BgEffectsManager.
        Sprite("Light rays", 0, 4, effects.transform, active: false).gameObject.AddComponent<Rotate>();
        GameObject sparkles = Obj("Sparkles", 0, 0, effects.transform, active: false);
        sparkles.AddComponent<ParticleSystem>();
        sparkles.AddComponent<CFX_AutoStopLoopedEffect>();
        sparkles.AddComponent<CFX_Demo_Translate>();
        effects.AddComponent<BgEffectsManager>();
        // The title starts at y 8, above the height given to IconLerp.pos (3.6).
        Sprite("Title", 0, 8).gameObject.AddComponent<IconLerp>().pos = new Vector3(0, 3.6f, 0);

        // Retry: play (the "Retry" button), the store and achievement overlays, side bar and difficulty.
        Retry retry = Obj("Retry").AddComponent<Retry>();
        // Both overlay scenes are built here, before any of the menu buttons exist.
        retry.cam = cam;
        retry.characterScene = CharacterStore();
        retry.achievementScene = AchievementScreen();
        // The play button is only a tagged 2 x 1 box, with no sprite or behaviour of its own.
        Obj("Play", 0, -2, tag: "Retry").Box(2, 1);
        RareSquidScene rare = Obj("Rare squid store").AddComponent<RareSquidScene>();
        rare.cam = cam;
        rare.freeSquidScene = RareSquidStore();

        // The menu's buttons, shown once the splash is over (Quit's and Retry's trigger).
        Transform buttons = Obj("Menu buttons", active: false).transform;
        // Quit and Retry share one inactive parent, so every button created under it stays hidden
        // until that object is activated.
        retry.trigger = quit.trigger = buttons.gameObject;
        GameObject character = Sprite("Character", 7, 2.5f, buttons, "Character").gameObject.Box();
        // The New badge is a child of the character button, and toDestroy is given its GameObject.
        character.AddComponent<MarketAndCharacter>().toDestroy = Label("New badge", "New!", 0.4f, 0.4f, character.transform).gameObject;
        Fill(character.GetComponent<MarketAndCharacter>());
        GameObject achievements = Sprite("Achievements", 7, 1, buttons, "Achievements").gameObject.Box();
        GameObject badge = Sprite("Reward badge", 0, 0, achievements.transform).gameObject;
        // The Animator is added disabled, so nothing on the badge animates until a script enables
        // it.
        badge.AddComponent<Animator>().enabled = false;
        badge.AddComponent<Uncollected>();
        Sprite("Squid unlock", 7, 4, buttons, "SquidUnlock").gameObject.Box();
        Sprite("Rate", 7, -2, buttons, "Rate").gameObject.Box();
        Sprite("About", 7, -3.5f, buttons, "About").gameObject.Box();
        SpriteRenderer sideBarButton = Sprite("Side bar line", -7.5f, -0.5f, buttons, "SideBar");
        // Box returns the GameObject it was called on, which lets AddComponent chain straight
        // after it.
        sideBarButton.gameObject.Box().AddComponent<Clicked>().lightGrey = LightGrey;

        // The difficulty words stay out of the trigger: Retry.Start looks WordColor up among active objects.
        SpriteRenderer tutorial = Sprite("Tutorial", -3, -4, tag: "TutorialDone");
        // Only the tutorial, easy and hard words get 2 x 0.8 boxes; the two platforms have none
        // and so cannot be tapped.
        WordColor words = tutorial.gameObject.Box(2, 0.8f).AddComponent<WordColor>();
        words.easy = Sprite("Easy", 0, -4, tag: "Easy").gameObject.Box(2, 0.8f);
        words.hard = Sprite("Hard", 3, -4, tag: "Hard").gameObject.Box(2, 0.8f);
        words.plat1 = Sprite("Platform 1", -1.5f, -4.7f).gameObject;
        words.plat2 = Sprite("Platform 2", 1.5f, -4.7f).gameObject;
        // All five objects start grey.
        foreach (GameObject w in new[] { tutorial.gameObject, words.easy, words.hard, words.plat1, words.plat2 })
            w.GetComponent<SpriteRenderer>().color = Color.grey;
        GameObject hint = Obj("Play hint", 0, -1, buttons);
        Sprite("Arrow", 0, 0, hint.transform, active: false);
        // The arrow under the hint starts inactive; DelayEnable with a duration of 2 sits on its
        // parent.
        hint.AddComponent<DelayEnable>().duration = 2;

        // Settings: the music picker, music and sound toggles, the click sound.
        MusicMarket market = Sprite("Music", -7.5f, 4, buttons, "Music").gameObject.Box().AddComponent<MusicMarket>();
        // Sprite ignores z, so the window is moved to z 10 on the next line.
        market.window = Sprite("Music window", -12.67f, 1).transform;
        market.window.localPosition = new Vector3(-12.67f, 1, 10);
        // Four tracks with codes 1 to 4 sit at y 1.5, 0.5, -0.5 and -1.5 inside the window (2.5 -
        // i). They all share the Track tag, so the tap command's count picks between them.
        for (int i = 1; i <= 4; i++)
            Sprite("Track " + i, 0, 2.5f - i, market.window, "Track").gameObject.Box(3, 0.8f).AddComponent<AudioManager>().code = i;
        // The close button carries the Coins tag as it stands and is reached with "tap Coins".
        Sprite("Close music", 2.5f, 2, market.window, "Coins").gameObject.Box(0.6f, 0.6f);
        BgMusic music = Sprite("Music on off", -7.5f, 2.5f, buttons, "BgMusic").gameObject.Box().AddComponent<BgMusic>();
        // au is an object holding an AudioSource; Fill then supplies placeholders for BgMusic's
        // other unset fields.
        music.au = Obj("Menu music");
        music.au.AddComponent<AudioSource>();
        Fill(music);
        // None of SoundEffects' fields are set here, so Fill supplies a placeholder for every one
        // of them.
        Fill(Sprite("Sound on off", -7.5f, 1, buttons, "SoundEffects").gameObject.Box().AddComponent<SoundEffects>());
        Obj("Click sound").AddComponent<AudioSource>().gameObject.AddComponent<ClickManager>();

        // Quit's prompt, the rate panel and the credits side bar.
        quit.window = Sprite("Dim", 0, 0, active: false).gameObject;
        // The dim starts inactive and fully transparent (alpha 0).
        quit.window.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        Text prompt = Label("Quit prompt", "Quit?", 0, 1, active: false);
        quit.textt = prompt.gameObject;
        // Yes and No are children of the inactive prompt, so they can only be tapped once the
        // prompt is shown, as "tap ExtraHealth" and "tap Magnet".
        Sprite("Yes", -1.5f, -1, prompt.transform, "ExtraHealth").gameObject.Box();
        Sprite("No", 1.5f, -1, prompt.transform, "Magnet").gameObject.Box();
        quit.confirmation = Sprite("Rate panel", 0, 0, active: false).gameObject;
        quit.supportUs = Sprite("Support us", 0, 1, active: false).gameObject;
        quit.supportText = Label("Support text", "Support us", 0, 0, active: false).gameObject;
        quit.tutorialText = Label("Mode hint", "", 0, -3.2f).gameObject;
        quit.sideBar = Sprite("Side bar", -8.6f, 0).transform;
        Sprite("Close panels", 0, 4.5f, quit.sideBar, "BigGap").gameObject.Box(0.5f, 0.5f);
        // The final false is Label's active argument.
        quit.creditsText = Label("Credits", "Credits", 0, 1, quit.sideBar, false).gameObject;
        quit.icons = Obj("Credit icons", 0, -1, quit.sideBar, active: false);
        quit.retry = retry;
        quit.checkRareSquidScene = rare;

        // Odds and ends: bug report, web link, the market behind a second camera.
        BugReport bug = Sprite("Bug report", -7.5f, -2, buttons, "BugReport").gameObject.Box().AddComponent<BugReport>();
        // The anchor's local (7.5, 2) cancels the bug button's (-7.5, -2) under the buttons parent
        // at the origin, so it sits at world (0, 0).
        Obj("Panel anchor", 7.5f, 2, bug.transform);
        GameObject panel = Sprite("Bug report panel").gameObject;
        panel.AddComponent<pOS>();
        Label("Bug text", "Report a bug", 0, 1, panel.transform);
        Sprite("Close", 0, -1, panel.transform, "Death").gameObject.Box();
        // The panel, with its close button tagged Death, becomes the prefab that BugReport
        // instantiates.
        bug.toInstantiate = Prefab(panel);
        Sprite("Web", -7.5f, -3.5f, buttons, "Web").gameObject.Box().AddComponent<ClickToWeb>().webHTML = "https://example.com/";
        ShiftToStore shift = Sprite("Market", 7, -0.5f, buttons, "Market").gameObject.Box().AddComponent<ShiftToStore>();
        shift.cam1 = cam;
        // The market camera starts inactive at (0, 40, -10), so the scene has only one active
        // MainCamera at first.
        shift.cam2 = Cam("Market camera", 0, 40, active: false);
        // Back to menu sits near the market camera at y 44, not near the menu.
        Sprite("Back to menu", -7.5f, 44, tag: "MainMenu").gameObject.Box();
        SpriteRenderer fade = Sprite("Fade");
        // The fade is white with alpha 0 and is used only as a prefab.
        fade.color = new Color(1, 1, 1, 0);
        fade.gameObject.AddComponent<FadeIn>();
        shift.fadeIn = Prefab(fade.gameObject);

        // First run gift, internet warning, the coin boost and its label.
        Obj("Only one").AddComponent<OnlyOne>().freeGiftScene = FreeGiftPrefab();
        // The warning label starts inactive at y 4.5.
        Obj("Internet check").AddComponent<InternetManager>().warning = Label("No internet", "No internet connection", 0, 4.5f, active: false).gameObject;
        GameObject boost = Obj("Coin boost", 4, 4.5f);
        Obj("Boost badge", 0, 0, boost.transform);
        // GetChild(0) is the Boost badge created on the line before, so the timer label is nested
        // under the badge; swapping these two lines would break the lookup.
        boost.AddComponent<CoinBoost>().timerText = Label("Boost timer", "", 0, 0, boost.transform.GetChild(0));
        Obj("Double boost", 4, 3.8f).AddComponent<DoubleBoost>().gameLeft = Label("Games left", "", 0, 0);

        // Fill comes last so it sees every assignment above. Retry's cancel and storeChaScene,
        // RareSquidScene's storeScene and BugReport's instan are left null.
        Fill(retry, "cancel", "storeChaScene");
        Fill(rare, "storeScene");
        Fill(bug, "instan");
    }

    /// <summary>Retry.characterScene: LockManager on its camera, 13 characters under 12 locks, 8 trail buttons, the dialog and number pad 20 down-left.</summary>
    static GameObject CharacterStore()
    {
        GameObject root = Obj("Character store");
        GameObject cam = Cam("Store camera", 0, 0, root.transform);
        // LockManager lives on the store's camera, while CharacterSelection lives on the root.
        LockManager store = cam.AddComponent<LockManager>();
        CharacterSelection selection = root.AddComponent<CharacterSelection>();
        selection.lightGrey = LightGrey;
        // One label serves as both LockManager's total coins text and CharacterSelection's total
        // coins.
        store.totalCoinsText = selection.totalCoins = Label("Total coins", "", -5.5f, 4.3f, root.transform);
        store.gemText = Label("Gems", "", -3, 4.3f, root.transform);
        store.description = Label("Description", "", 0, -3.5f, root.transform);
        Sprite("Previous", -8, 4.3f, root.transform, "Previous").gameObject.Box(0.8f, 0.8f);
        Sprite("Developers", 8, 4.3f, root.transform, "Death").gameObject.Box(0.8f, 0.8f);
        // The free gems button starts inactive.
        store.freeGemButton = Sprite("Free gems", 5, 4.3f, root.transform, "BuyGems", false).gameObject.Box(0.8f, 0.8f);
        Sprite("Free coins button", 2, 4.3f, root.transform, "Teleport").gameObject.Box(0.8f, 0.8f);
        store.freeCoins = Sprite("Free coins", 0, -2, root.transform, active: false).gameObject;
        Sprite("Close free coins", 1.5f, 0.5f, store.freeCoins.transform, "Player").gameObject.Box(0.6f, 0.6f);
        store.confirmation = Sprite("Dim", 0, 0, cam.transform, active: false).gameObject;
        // The dim's local z 10 under the camera at local z -10 puts it at z 0 relative to the
        // root.
        store.confirmation.transform.localPosition = new Vector3(0, 0, 10);

        // The pages of characters: each character has its box behind it and, until bought, a lock in front.
        Transform pages = Obj("Pages", 0, 0, root.transform).transform;
        CharacterSwipe swipe = pages.gameObject.AddComponent<CharacterSwipe>();
        // pageTwoPos is (-18, 0).
        swipe.pageTwoPos = new Vector2(-18, 0);
        swipe.pageOneText = Label("Page 1", "1 / 2", 0, -4.5f, root.transform).gameObject;
        // The page 2 label and the left button start inactive; the page 1 label and the right
        // button start shown.
        swipe.pageTwoText = Label("Page 2", "2 / 2", 0, -4.5f, root.transform, false).gameObject;
        swipe.leftButton = Sprite("Left", -8, 1, root.transform, "SpeedIncrease", false).gameObject.Box();
        swipe.rightButton = Sprite("Right", 8, 1, root.transform, "Coins").gameObject.Box();
        for (int i = 0; i <= 12; i++)
        {
            // Characters 0 to 6 sit at x -6 to 6, and 7 to 12 at x 13 to 23, a second page centred
            // on x 18. For example, i = 9 gives 13 + 2 * 2 = 17.
            float x = i < 7 ? -6 + 2 * i : 13 + 2 * (i - 7);
            SpriteRenderer box = Sprite("Box " + i, x, 1, pages);
            box.color = LightGrey;
            // Each box sits at z 1 behind its squid at z 0, and each lock at z -1 in front of it.
            box.transform.localPosition = new Vector3(x, 1, 1);
            selection.boxes.Add(box.gameObject);
            GameObject squid = Sprite("Squid " + i, x, 1, pages, "Character").gameObject.Box(1.5f, 1.5f);
            squid.AddComponent<Animator>().enabled = false;
            Index index = squid.AddComponent<Index>();
            index.index = i;
            index.squidName = "Squid " + i;
            index.squidDescription = "Character " + i;
            // Character 0 gets no lock, so it is the only one with no price and no trail button.
            if (i == 0) continue;
            // Codes are powers of ten: characters 1 to 8 get 1 to 10^7, and 9 to 12 get 1 to 1000.
            // Character 9 therefore has code 1, the same as character 1.
            int code = (int)System.Math.Pow(10, i < 9 ? i - 1 : i - 9);
            GameObject lockObj = Sprite("Lock " + i, x, 1, pages, "Lock").gameObject.Box(1.5f, 1.5f);
            lockObj.transform.localPosition = new Vector3(x, 1, -1);
            Lock theLock = lockObj.AddComponent<Lock>();
            (theLock.price, theLock.squidName, theLock.squidSprite, theLock.index, theLock.code, theLock.owner) = (5000, index.squidName, new UnityEngine.Sprite(), i, code, squid);
            theLock.priceTag = Label("Price " + i, "5000", x, -0.2f, pages).gameObject;
            store.allLocks.Add(lockObj);
            // Only characters 1 to 8 reach this point, which gives the eight trail buttons.
            if (i > 8) continue;
            GameObject trail = Sprite("Trail button " + i, x, -0.2f, pages, "Trail", false).gameObject.Box(1.5f, 0.6f);
            Lock trailLock = trail.AddComponent<Lock>();
            (trailLock.price, trailLock.squidName, trailLock.squidSprite, trailLock.index, trailLock.code, trailLock.owner) = (5000, index.squidName, theLock.squidSprite, i, code, squid);
            store.allTrailButtons.Add(trail);
        }

        // The dialog and the number pad, where the camera looks after its 20 down-left shift.
        Transform dialog = Obj("Dialog", -20, -20, root.transform).transform;
        Text confirm = Label("Confirm text", "", 0, 3, dialog, false);
        store.confirmText = confirm.gameObject;
        // Purchase and GemPlusCharacter are children of the inactive confirm text, so they are
        // hidden along with it.
        Sprite("Purchase", -3, -4, confirm.transform, "Purchase").gameObject.Box(2, 1);
        Sprite("Gem plus character", 0, -4, confirm.transform, "GemPlusCharacter").gameObject.Box(2, 1);
        Label("Coin price", "5000", -3, -5, confirm.transform);
        Label("Gem price", "10", 0, -5, confirm.transform);
        store.tryButton = Sprite("Try", 3, -1, dialog, "Try", false).gameObject.Box(2, 1);
        store.gemButton = Sprite("Buy trail", 0, -1, dialog, "Gem", false).gameObject.Box(2, 1);
        Sprite("Go back", -7, 4, dialog, "GoBack").gameObject.Box();
        store.parentImage = Obj("Squid frame", 0, 1, dialog, active: false);
        store.confirmImage = Sprite("Squid image", 0, 0, store.parentImage.transform).gameObject;
        store.confirmImage.AddComponent<Animator>().enabled = false;
        store.firework = Obj("Firework", 0, 1, dialog, active: false);
        // There are 13 trails, one for each character index from 0 to 12, all inactive.
        for (int i = 0; i <= 12; i++) store.trails.Add(Obj("Trail " + i, 0, 0, dialog, active: false));
        store.numPad = Obj("Number pad", 0, 0, dialog, active: false);
        store.numPad.AddComponent<NumPad>().cam = cam;
        string[] keys = { "ToCollect", "Barrier", "WasteProduct", "Dash", "Magnet", "Coins", "IceBlock", "Respawn", "BigGap" };
        for (int k = 0; k < keys.Length; k++)
            Sprite("Key " + keys[k], -2 + 2 * (k % 3), 2 - 2 * (k / 3), store.numPad.transform, keys[k]).gameObject.Box();
        // purchaseButton is left null; every other unset LockManager field gets a placeholder.
        Fill(store, "purchaseButton");
        Fill(selection);
        return Prefab(root);
    }

    /// <summary>Retry.achievementScene: the scrolling list with its 19 rows, the reward icon and popup.</summary>
    static GameObject AchievementScreen()
    {
        GameObject root = Obj("Achievements screen");
        GameObject cam = Cam("Achievements camera", 0, 0, root.transform);
        GameObject list = Obj("Achievement list", 0, 0, root.transform);
        Achievements a = list.AddComponent<Achievements>();
        // The nineteen rows step 0.5 down from y 4.5 to -4.5 (i = 18 gives 4.5 - 9), each with an
        // image at x -6 and a text at x 0.
        var rows = new Text[19];
        for (int i = 0; i < 19; i++)
        {
            SpriteRenderer image = Sprite("Row " + i, -6, 4.5f - 0.5f * i, list.transform);
            image.color = Color.grey;
            a.images.Add(image.gameObject);
            rows[i] = Label("Row text " + i, "", 0, 4.5f - 0.5f * i, list.transform);
        }
        (a.one, a.two, a.three, a.four, a.five, a.six, a.seven, a.eight, a.nine, a.ten) = (rows[0], rows[1], rows[2], rows[3], rows[4], rows[5], rows[6], rows[7], rows[8], rows[9]);
        (a.beginOne, a.beginTwo, a.beginThree, a.beginFour, a.beginFive, a.beginSix, a.beginSeven, a.beginEight, a.eleven) = (rows[10], rows[11], rows[12], rows[13], rows[14], rows[15], rows[16], rows[17], rows[18]);

        // Copies of the icon take its x: 5 right of the middle of the screen, which Retry puts at x -50.
        GameObject icon = Obj("Reward icon", -45, 0);
        Sprite("Glow", 0, 0, icon.transform);
        // The claim button carries the Lock tag and a CoinToCollect, and it lives inside the icon
        // prefab.
        Sprite("Claim", 0, 0, icon.transform, "Lock").gameObject.Box(0.8f, 0.4f).AddComponent<CoinToCollect>();
        a.rewardIcon = Prefab(icon);
        GameObject popup = Obj("Reward popup");
        // The popup's only tappable part is a 4 x 3 box tagged Player.
        Sprite("Reward", 0, 0, popup.transform, "Player").gameObject.Box(4, 3);
        a.rewardd = Prefab(popup);
        a.totalCoinsText = Label("Total coins", "", 5, 4.5f, root.transform, false);
        // totalCoins is the total coins label's own GameObject, so both fields refer to the same
        // hidden text.
        a.totalCoins = a.totalCoinsText.gameObject;
        a.rewardComment = Label("Reward comment", "", 0, -2, root.transform, false);
        a.effects = Obj("Reward effects", 0, 0, root.transform);
        a.downIcon = Sprite("Scroll hint", 8, -3, root.transform).gameObject;
        // The scroll button is tapped as Dash.
        Sprite("Scroll", 8, -4.3f, root.transform, "Dash").gameObject.Box(0.8f, 0.8f);
        Sprite("Previous", -8.2f, 4.5f, root.transform, "Previous").gameObject.Box(0.8f, 0.8f);
        // storeReward is left null.
        Fill(a, "storeReward");
        return Prefab(root);
    }

    /// <summary>RareSquidScene.freeSquidScene: SquidManager with the ten free squids of each set and the eight bought ones.</summary>
    static GameObject RareSquidStore()
    {
        GameObject root = Obj("Rare squid store");
        GameObject cam = Cam("Rare store camera", 0, 0, root.transform);
        SquidManager manager = root.AddComponent<SquidManager>();
        // Every squid here is Dark, tagged FreeSquid and given its Index. Its 1.4 box starts
        // disabled and its Animator starts off.
        SpriteRenderer Squid(string name, float x, float y, int index)
        {
            SpriteRenderer s = Sprite(name, x, y, root.transform, "FreeSquid");
            s.color = Dark;
            s.gameObject.Box(1.4f, 1.4f).GetComponent<BoxCollider2D>().enabled = false;
            s.gameObject.AddComponent<Animator>().enabled = false;
            s.gameObject.AddComponent<Index>().index = index;
            return s;
        }
        for (int i = 0; i < 10; i++)
        {
            // Both rows span x -7.2 to 7.2 in steps of 1.6. The top row at y 2.5 holds indices 9
            // to 18, and the lower row at y 0.5 holds 19 to 28.
            manager.squids.Add(Squid("Free squid " + (i + 9), -7.2f + 1.6f * i, 2.5f, i + 9));
            // squids[i] is the entry added just above, which keeps each collider list
            // index-aligned with its squid list.
            manager.col.Add(manager.squids[i].GetComponent<BoxCollider2D>());
            manager.squids2.Add(Squid("Free squid " + (i + 19), -7.2f + 1.6f * i, 0.5f, i + 19));
            manager.col2.Add(manager.squids2[i].GetComponent<BoxCollider2D>());
        }
        // The lock icon hangs under squids[8], the squid with index 17.
        Obj("Lock icon", 0, 0, manager.squids[8].transform);
        for (int i = 0; i < 8; i++)
        {
            // The bought squids have indices 1 to 8 and span x -5.6 to 5.6 at y -1.5.
            manager.boughtSquids.Add(Squid("Bought squid " + (i + 1), -5.6f + 1.6f * i, -1.5f, i + 1));
            manager.boughtCol.Add(manager.boughtSquids[i].GetComponent<BoxCollider2D>());
        }
        manager.limitedEdiInvade = Obj("Limited edition", 0, 0, root.transform, active: false);
        // The limited edition holder starts inactive at z -1, in front of the squids, and the
        // Animator on it becomes invade.anim.
        manager.limitedEdiInvade.transform.localPosition = new Vector3(0, 0, -1);
        Invade invade = Sprite("Limited squid", 0, 0, manager.limitedEdiInvade.transform, "LimitedEdition").gameObject.Box(3, 3).AddComponent<Invade>();
        invade.anim = manager.limitedEdiInvade.AddComponent<Animator>();
        Sprite("Back", -8, 4.3f, root.transform, "SquidUnlockBack").gameObject.Box(0.8f, 0.8f);
        // Menu and Run each call this, and each call builds a separate prefab.
        return Prefab(root);
    }

    /// <summary>OnlyOne.freeGiftScene: FreeGift on a child of the animated gift, 7 right of where OnlyOne places it.</summary>
    static GameObject FreeGiftPrefab()
    {
        GameObject root = Obj("Free gift");
        // The Animator sits on the root, while FreeGift sits on the gift child.
        root.AddComponent<Animator>();
        GameObject gift = Sprite("Gift", 7, 0.5f, root.transform, "FreeGift").gameObject.Box(4, 3);
        // Sprite ignores z, so the gift is moved to z -3 here.
        gift.transform.localPosition = new Vector3(7, 0.5f, -3);
        FreeGift g = gift.AddComponent<FreeGift>();
        g.imageHolder = Sprite("Gift squid", 0, 0.5f, gift.transform);
        g.textHolder = Label("Gift name", "", 0, -1, gift.transform);
        // The images are named Free squid 0 to 9, while the names on the next line run from Free
        // squid 9 to 18, the indices of the rare store's top row.
        g.squidImages = Blanks<UnityEngine.Sprite>(10, "Free squid ");
        g.squidNames = Enumerable.Range(9, 10).Select(i => "Free squid " + i).ToList();
        return Prefab(root);
    }
}
