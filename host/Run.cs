using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
    // The squid bounces between the walls at y -4.8 and 3.8 (Movement's lower and upper limits);
    // the camera, 10 units high, is centred between them. Gaps of gates are 2.8 (prefab) and 2.4
    // (prefab2) high; a gate is a parent at the gap's height with its top half as child 0 and its
    // bottom half as child 1, as Movement, Destroyer and Lerping index them.
    // Not in the scene: TutorialMode, a second squid controller that would dash on the same taps
    // as Movement (whose own tutorial mode runs the tutorial), and DrawCard, a card-draw view that
    // nothing opens and that would take the run's first tap and the camera's size.
    const float Low = -4.8f, High = 3.8f, Mid = -0.5f;

    /// <summary>Scene 2, the run.</summary>
    static void Run()
    {
        // The camera, with the HUD and the end screen 5 units in front of the world (z -5).
        GameObject cam = Cam("Main Camera", 3.5f, Mid);
        CamFollow follow = cam.AddComponent<CamFollow>();
        cam.AddComponent<NativeShare>();
        Transform ui = Obj("UI", 0, 0, cam.transform).transform;
        ui.localPosition = new Vector3(0, 0, 5);

        // The squid.
        GameObject squid = Obj("Squid", 0, Mid, tag: "Player").Box(0.6f, 0.6f);
        squid.transform.localScale = new Vector3(1.15f, 1.15f, 1);
        squid.AddComponent<Rigidbody2D>();
        squid.AddComponent<AudioSource>();
        squid.AddComponent<SpriteRenderer>();
        squid.AddComponent<Animator>().enabled = false;
        Movement m = squid.AddComponent<Movement>();
        TutorialComments comments = squid.AddComponent<TutorialComments>();
        m.lowerLimit = Low;
        m.upperLimit = High;
        m.moveSpeed = 3.8f;
        m.destroyerSpeed = 2;
        m.destroyerMoveInterval = 0.9f;
        m.randomAchievement = true;
        m.cam = cam;
        m.bgMusic = cam.AddComponent<AudioSource>();
        var trails = Enumerable.Range(0, 10).Select(i => Obj("Trail" + i, -0.5f, 0, squid.transform, active: i == 0)).ToList();
        trails.ForEach(t => t.AddComponent<Trail>());
        m.magnet = Obj("Magnet", 0, 0, squid.transform, active: false).Box(6, 6);
        m.magnet.AddComponent<Magnet>();
        Perfect perfect = Obj("Perfect", 0, Mid).Box(0.6f, 0.6f).AddComponent<Perfect>();
        perfect.gameObject.AddComponent<Rigidbody2D>();
        perfect.player = squid;

        // The destroyer chasing the squid recycles what it passes; the hard one replaces it in hard mode.
        Transform Chaser(string name, bool active)
        {
            GameObject d = Obj(name, -18, Mid, active: active).Box(1, 12);
            d.AddComponent<Rigidbody2D>();
            d.AddComponent<SpriteRenderer>();
            d.AddComponent<Destroyer>().babySquid = squid.transform;
            return d.transform;
        }
        m.destroyer = Chaser("Destroyer", true);
        m.hardDestroyer = Chaser("Hard Destroyer", false).gameObject;

        // Gates and the pools Movement draws them from.
        m.blockParent = Obj("Blocks").transform;
        m.prefab = Prefab(Gate("Gate", 1.4f));
        m.prefab2 = Prefab(Gate("Narrow Gate", 1.2f));
        m.sixIceBlocks = Enumerable.Range(0, 6).Select(i => Gate("Gate", 1.4f, m.blockParent, false)).ToList();
        m.sixIceBlocksII = Enumerable.Range(0, 6).Select(i => Gate("Narrow Gate", 1.2f, m.blockParent, false)).ToList();
        m.specialBlocks = Enumerable.Range(0, 4).Select(i => Gate("Gate", 1.4f, m.blockParent, false)).ToList();
        m.specialBlocksII = Enumerable.Range(0, 20).Select(i => Gate("Narrow Gate", 1.2f, m.blockParent, false)).ToList();
        m.sideSpikes = Enumerable.Range(0, 4).Select(i => SideSpike(false)).ToList();
        m.barrier = Prefab(Barrier());
        m.challengeNine = Prefab(ChallengeNine());
        m.iceTeleport = Prefab(IceTeleport());
        m.waste = Prefab(Sprite("Waste", tag: "WasteProduct").gameObject.Box(1.2f, 1.2f));
        m.waste.AddComponent<WasteProduct>();
        m.triggerForAchievement = Prefab(Obj("Trigger").Box(0.6f, 2.4f));
        m.trigger = Obj("Trigger", active: false).Box(0.6f, 2.4f);
        m.tutorialObstacles = Prefab(TutorialCourse());

        // Coins: groups tagged CoinParent holding Coins, pooled by score tier, and their effects.
        m.coins = Prefab(Coins(3, true));
        m.coinsII = Prefab(Coins(4, true));
        m.coinsIII = Prefab(Coins(5, true));
        m.allCoins = Enumerable.Range(0, 4).Select(i => Coins(3, false)).ToList();
        m.allCoins2 = Enumerable.Range(0, 4).Select(i => Coins(4, false)).ToList();
        m.allCoins3 = Enumerable.Range(0, 4).Select(i => Coins(5, false)).ToList();
        m.eightCoinEffects = Enumerable.Range(0, 8).Select(i => Effect("Coin Effect", false)).ToList();

        // Creatures and pickups.
        // toCollect: the squids SpawnSpecialSquid picks by index; the health squid's colour is the
        // one a lost heart flashes.
        m.toCollect = new[] { "ExtraHealth", "Dash", "BigGap", "Magnet" }.Select(t => Prefab(Creature(t, true))).ToList();
        m.toCollect[0].GetComponent<SpriteRenderer>().color = Color.red;
        m.preHealth = Creature("ExtraHealth", false);
        m.preDash = Creature("Dash", false);
        m.preBigGap = Creature("BigGap", false);
        m.preMagnet = Creature("Magnet", false);
        m.invincible = Creature("Invincible", false);
        m.doubleBoost = Creature("DoubleBoost", false);
        for (int i = 0; i < 3; i++) Obj("Sparkle" + i, 0, 0, m.doubleBoost.transform, active: false); // child 2 bursts on pickup
        m.allBlueSquids = Enumerable.Range(0, 4).Select(i => Creature("ToCollect", false)).ToList();
        m.cages = Enumerable.Range(0, 3).Select(i => Cage()).ToList();
        // The special pickups: the ad squid (its child(0)(0)(0) animates away), the Task squid (its
        // holder animates), the revive band. Placed at y 4, their boxes reach down to 3.2, below the
        // squid's top when it turns at the top wall (above upperLimit - 0.8).
        m.specialVid = Sprite("Ad Squid", tag: "Advertisement", active: false).gameObject.Box(0.8f, 1.6f);
        Transform screen = Obj("Screen", 0, 0, Obj("Ad", 0, 0, m.specialVid.transform).transform).transform;
        Obj("Play Sign", 0, 0, screen).AddComponent<Animator>().enabled = false;
        GameObject taskHolder = Obj("Task Holder");
        taskHolder.AddComponent<Animator>().enabled = false;
        m.specialReward = Sprite("Task", 0, 0, taskHolder.transform, "Task", false).gameObject.Box(0.8f, 1.6f);
        m.specialReward.AddComponent<Animator>();
        m.specialBandage = Sprite("Revive Band", tag: "ReviveBand", active: false).gameObject.Box(0.8f, 1.6f);

        // The free squid of a spotted run: CamFollow dresses it, Movement releases it and catches it.
        GameObject free = Obj("Free Squid", tag: "FreeSquid", active: false).Box(0.7f, 0.7f);
        free.AddComponent<IndexCode>();
        free.AddComponent<ToCollectMovements>().freeSquid = 1;
        SpriteRenderer freeSprite = Sprite("Sprite", 0, 0, free.transform);
        freeSprite.gameObject.AddComponent<Animator>();
        m.spriteHolder = free.transform;

        // Effects: pooled ones hide themselves (ParticleDisable), spawned ones go (Timer); the life
        // effect rising from a new heart shakes off the ice the squid touches (IceDestroyer), the
        // shards of a hit fall (ObstacleMovement).
        m.dashEffect = Effect("Dash Effect", false);
        m.anotherVerySmall = Prefab(Effect("Small Star", true));
        m.anotherSmall = Prefab(Effect("Star", true));
        m.anotherBig = Prefab(Effect("Big Star", true));
        m.lifeEffect = Prefab(Obj("Life Effect").Box(1, 1));
        m.lifeEffect.AddComponent<Rigidbody2D>();
        m.lifeEffect.AddComponent<IceDestroyer>();
        m.lifeEffect.AddComponent<MoveLeft>().moveSpeed = 1;
        m.starEffect = Prefab(Obj("Star Burst"));
        m.starEffect.AddComponent<Timer>().duration = 1;
        m.magnetEffect = Prefab(Obj("Boost Burst"));
        m.magnetEffect.AddComponent<Timer>().duration = 1;
        m.hitEffect = Prefab(Obj("Ice Shards"));
        m.hitEffect.AddComponent<ObstacleMovement>();
        m.hitEffect.AddComponent<Timer>().duration = 0.5f;
        m.smallFirework = Obj("Small Firework", active: false);
        m.increaseWarning = Sprite("Speed Up", tag: "SpeedIncrease", active: false).gameObject.Box(0.6f, 10).transform;
        m.finishingLine = Sprite("Finishing Line", tag: "FinishingLine", active: false).gameObject.Box(0.3f, 10);

        // Backgrounds: bgOne, then two of bgList, each with a WhitePiece on its first child; and
        // the Parallaxing pieces.
        GameObject Background(int i)
        {
            SpriteRenderer bg = Sprite("Background" + i, 0, 0, cam.transform, active: i == 1);
            bg.transform.localPosition = new Vector3(0, 0, 20);
            Sprite("White Piece", 0, 0, bg.transform).gameObject.AddComponent<WhitePiece>();
            return bg.gameObject;
        }
        m.bgOne = Background(1);
        m.bgList = new List<GameObject> { Background(2), Background(3), Background(4) };
        m.bgTwo = m.bgList[0];
        m.bgThree = m.bgList[1];
        for (int i = 0; i < 3; i++)
        {
            Parallaxing piece = Sprite("Rock" + i, 6 + 12 * i, Low - 0.5f).gameObject.AddComponent<Parallaxing>();
            piece.player = squid.transform;
            piece.moveInterval = 0.5f;
        }

        // HUD: texts and images that the end screen hides.
        GameObject hudText = Obj("HUD Texts", 0, 0, ui);
        GameObject hudImage = Obj("HUD Images", 0, 0, ui);
        m.textToDsiable = hudText;
        m.imageToDsiable = hudImage;
        m.showScore = Label("Score", "0", 0, 4.2f, hudText.transform);
        m.showCoins = Label("Coins", "0", -7.2f, 4.2f, hudText.transform);
        m.coinImage = Sprite("Coin Icon", -8, 4.2f, hudImage.transform).gameObject;
        m.firstHealth = Sprite("Heart", -8, 3.4f, hudImage.transform).gameObject;
        m.secHealth = Sprite("Second Heart", -7.3f, 3.4f, hudImage.transform).gameObject;
        m.comboBar = Sprite("Combo Bar", 6, 4.2f, hudImage.transform).transform;
        m.comboBar.localScale = new Vector3(0, 1, 1);
        m.star = Sprite("Combo Star", 7.8f, 4.2f, hudImage.transform).transform;
        m.achievementArray = Enumerable.Range(0, 8).Select(i => Label("Challenge" + i, "", 5, 3.3f, hudText.transform, false).gameObject).ToList();
        m.achievementCount = Label("Challenge Count", "", 6.5f, 3.3f, hudText.transform);
        m.squidDescribe = new List<string> { "蓝鱿鱼", "冲刺鱿鱼", "紫鱿鱼", "磁铁鱿鱼", "广告鱿鱼" };
        GameObject line = Obj("Side Bar", 8.5f, -4, hudImage.transform, active: false);
        line.transform.localEulerAngles = new Vector3(0, 0, 270);
        m.smallIcon = Obj("Squid Icon", 0, 0, line.transform).transform;
        m.smallDestroyer = Obj("Destroyer Icon", 0, -1, line.transform).transform;
        GameObject shieldTimer = Obj("Shield Timer", 0, 3.3f, ui, active: false);
        m.timerBar = Sprite("Bar", 0, 0, shieldTimer.transform).gameObject;
        m.timerBar.AddComponent<TimerBar>().squidMovement = m;
        Transform banner = Obj("Banner", 0, 0, ui).transform;
        banner.localScale = new Vector3(0.4f, 0.4f, 1);
        m.notification = Sprite("Notification", 0, 14, banner, active: false).gameObject;
        m.achievementText = Label("Achievement", "", 0, 0, m.notification.transform, false);
        m.notification.AddComponent<Notification>().text = m.achievementText.gameObject;
        m.comments = Obj("Triple Dash Comment", 0, 1.5f, ui, active: false);
        m.commentsText = Label("Comment", " ", 0, 0, m.comments.transform);
        m.fourComments = Obj("Combo Comment", 0, 1.5f, ui, active: false);
        m.fourCommentsText = Label("Comment", "", 0, 0, m.fourComments.transform);
        m.tripleDashText = Obj("Triple Dash", 0, 2.5f, ui, active: false);
        m.tripleDashText.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        m.tripleDashText.AddComponent<ScaleUp>();
        Sprite("Shine", 0, 0, m.tripleDashText.transform).gameObject.AddComponent<Animator>().enabled = false;
        m.firework = Obj("Firework", 0, 0, ui, active: false);
        m.gamePlane = Sprite("Plane", 0, 0, ui).gameObject;
        m.gamePlane.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        // Ice passing behind the score shows through (FixIllusion).
        FixIllusion fix = Obj("Score Shade", 0, 4.25f, cam.transform).Box(17.8f, 1.5f).AddComponent<FixIllusion>();
        fix.gameObject.AddComponent<Rigidbody2D>();
        fix.alphaValue = 0.5f;

        // Challenge offer, spotted run and tutorial.
        m.rewardAtStart = Obj("Challenge", 0, 1, ui, active: false);
        m.rewardText = Label("Challenge Text", "", 0, 1, m.rewardAtStart.transform);
        m.rewardAmountText = Label("Reward", "", 0, 0, m.rewardAtStart.transform);
        m.rewardButton = Obj("Challenge Buttons", 0, -2, ui, active: false);
        Obj("Accept", -2.5f, 0, m.rewardButton.transform, "Accept").Box(2, 1);
        Obj("Reject", 2.5f, 0, m.rewardButton.transform, "Reject").Box(2, 1);
        m.spottedText = Label("Spotted", "发现了一只稀有鱿鱼！", 0, 2, ui, false).gameObject;
        m.squidMeter = Obj("Squid Meter", 6, 3.3f, ui, active: false);
        m.squidDistance = Label("Distance", "", 0, 0, m.squidMeter.transform);
        m.exitButton = Obj("Exit", 7.8f, 3.4f, ui, "Exit").Box(1, 1);
        m.exitText = Label("Exit Text", "退出", 7.8f, 3.4f, ui).gameObject;
        comments.blueScreen = Sprite("Dimmer", 0, 0, ui).gameObject;
        comments.blueScreen.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0.5f, 0);
        comments.WelcomeText = Label("Welcome", "欢迎！\n \n点击屏幕冲刺", 0, 1, ui, false).gameObject;
        comments.arrow = Prefab(Sprite("Arrow").gameObject);

        // End screen.
        GameObject texts = Obj("End Texts", 0, 0, ui, active: false);
        m.texts = texts;
        m.showScore2 = Label("Score", "", 0, 3, texts.transform);
        m.showHighest2 = Label("Best", "", 0, 2.2f, texts.transform);
        m.showCoins2 = Label("Coins", "", 0, 1.4f, texts.transform);
        m.showTotalCoins = Label("Total Coins", "", 0, 0.6f, texts.transform);
        m.superDash = Label("Super Dashes", "", 0, -0.2f, texts.transform);
        m.neverUseDoubleBoost = Label("Boost Ending", "", 4, -1.5f, texts.transform);
        Sprite("Last Screenshot", -6, 1, texts.transform).gameObject.AddComponent<ScreenshotHolder>();
        Obj("Screenshot", -6, -1, texts.transform, "Screenshot").Box(1.5f, 1);
        m.playButton = Obj("Retry", 0, -2.5f, ui, "Retry", false).Box(2, 1);
        Obj("Main Menu", -3, 0, m.playButton.transform, "MainMenu").Box(2, 1);
        Fill(ui.gameObject.AddComponent<Retry>(), "cancel", "storeChaScene").cam = cam;
        m.doubleButton = Obj("Double", 4, -2.5f, ui, "Double", false).Box(2, 1);
        m.doubleButton.AddComponent<ScaleDown>().enabled = false;
        m.gameLeft = Label("Games Left", "", 0, -0.8f, m.doubleButton.transform);
        // The double-coins firework pops in and hides itself (PerfectAppear).
        m.fireworkForD = Obj("Double Firework", 4, -1, ui, active: false);
        m.fireworkForD.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        m.fireworkForD.AddComponent<PerfectAppear>();
        Sprite("Spark", 0, 0, m.fireworkForD.transform).gameObject.AddComponent<Animator>().enabled = false;
        m.noAd = Label("No Ad", "暂无可用的广告", 0, -4.2f, ui, false).gameObject;
        m.adButton = Obj("Ads", 4, -4, ui, "Ads", false).Box(2, 1);
        m.adButton.AddComponent<AdButton>().noVidText = m.noAd;
        m.adDescription = Label("Ads Text", "看广告：硬币x2", 4, -3.3f, ui, false).gameObject;
        m.tryButton = Obj("Try Offer", -4, -4, ui, active: false);
        m.tryButton.AddComponent<ScaleDown>().enabled = false;
        TryWithAds tryAd = Obj("Try", 0, 0, m.tryButton.transform, "TryWithAds").Box(2, 1).AddComponent<TryWithAds>();
        tryAd.spriteHolder = Sprite("Preview", 0, 0.8f, m.tryButton.transform);
        tryAd.sprites = Enumerable.Range(1, 8).Select(i => new UnityEngine.Sprite { name = "Skin" + i }).ToList();
        tryAd.trails = Enumerable.Range(1, 8).Select(i => Obj("Trail" + i, 0, 0.8f, m.tryButton.transform, active: false)).ToList();
        m.rateButton = Obj("Rate Us", 0, 0, ui, active: false);
        Obj("Rate", 0, 0, m.rateButton.transform, "Rate").Box(2, 1);
        Obj("No", -3, -1.5f, m.rateButton.transform, "No").Box(2, 1);
        Obj("Remind", 3, -1.5f, m.rateButton.transform, "Remind").Box(2, 1);

        // Revive prompts: a free respawn when a challenge is nearly met; coins or an ad otherwise.
        m.sureOrNot = Label("Nearly There", "", 0, 1.5f, ui, false).gameObject;
        m.reviveButton = Obj("Respawn Prompt", 0, -1, ui, active: false);
        Obj("Respawn", 0, 0, m.reviveButton.transform, "Respawn").Box(2, 1);
        Obj("Cancel", 0, -2, m.reviveButton.transform, "Cancel").Box(2, 1);
        m.sureOrNot2 = Label("Revive?", "", 0, 1.5f, ui, false).gameObject;
        m.totalCoinsForRevive = Label("Total Coins", "", 0, 1, m.sureOrNot2.transform);
        m.reviveButton2 = Obj("Revive Prompt", 0, -1, ui, active: false);
        m.buyReviveButton = Obj("Buy Revive", -3, 0, m.reviveButton2.transform, "BuyRevive").Box(2, 1);
        m.reviveAmountText = Label("Price", "", 0, 0, m.buyReviveButton.transform);
        Obj("Ad Revive", 3, 0, m.reviveButton2.transform, "Revive").Box(2, 1);
        m.middleAdsButton = Obj("Ad Revive", 0, 0, m.reviveButton2.transform, "Revive", false).Box(2, 1);
        Obj("Cancel", 0, -2, m.reviveButton2.transform, "Cancel").Box(2, 1);
        m.rUSure = Obj("Give Up?", 0, -1, ui, active: false);
        Obj("Give Up", -3, 0, m.rUSure.transform, "MovingBlock").Box(2, 1);
        Obj("Keep Going", 3, 0, m.rUSure.transform, "RedBlock").Box(2, 1);

        // The caught free squid, the way to the rare squid store, and the challenge's gift.
        m.caught = Obj("Caught", 0, 1, ui, active: false);
        Caught caught = m.caught.AddComponent<Caught>();
        m.squidName = Label("Squid Name", "", 0, 1, m.caught.transform);
        m.squidImage = Obj("Squid Image", 0, 0, m.caught.transform).AddComponent<Image>();
        m.caughtButton = Obj("Squid Store", 0, -3, ui, "SquidUnlock", false).Box(2, 1);
        caught.playButton = m.playButton;
        caught.playText = m.showScore2.gameObject;
        caught.sureOrNot = m.sureOrNot;
        caught.reviveButton = m.reviveButton;
        m.freeSquidScene = RareSquidStore();
        m.giftAnim = Gift(cam, m);

        Fill(m, "extra", "storeIceTeleport", "checkIceTeleport", "challengeThree", "challengeFour", "storeStar",
            "verySmallStarEffect", "smallStarEffect", "preToCollect", "ss");

        follow.player = squid.transform;
        follow.line = line;
        follow.freeSquidHolder = freeSprite.transform;
        follow.sprites = Blanks<UnityEngine.Sprite>(29, "Skin");
        follow.freeSprites = Blanks<UnityEngine.Sprite>(20, "Free Skin");
        follow.names = Enumerable.Range(0, 20).Select(i => "稀有鱿鱼" + (i + 1)).ToList();
        follow.trails = trails;
    }

    /// <summary>A gate: the parent at the gap's height, ice above (child 0) and below (child 1).</summary>
    static GameObject Gate(string name, float half, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject gate = Obj(name, x, y, parent, active: active);
        Ice("Top", half + 5, gate.transform);
        Ice("Bottom", -half - 5, gate.transform);
        return gate;
    }

    static GameObject Ice(string name, float y, Transform parent, float h = 10, string tag = "IceBlock") =>
        Sprite(name, 0, y, parent, tag).gameObject.Box(0.6f, h);

    /// <summary>A side spike: the top half of a gate alone.</summary>
    static GameObject SideSpike(bool active)
    {
        GameObject spike = Obj("Side Spike", active: active);
        Ice("Top", 6.4f, spike.transform);
        return spike;
    }

    /// <summary>A gate whose gap is shut by a barrier (child 2), which a hit throws up.</summary>
    static GameObject Barrier()
    {
        GameObject gate = Gate("Barrier Gate", 1.4f);
        Sprite("Barrier", 0, 0, gate.transform, "Barrier").gameObject.Box(0.4f, 2.8f);
        return gate;
    }

    /// <summary>Challenge nine: a block low in the lane that keeps opening upward and dropping back (Opening).</summary>
    static GameObject ChallengeNine()
    {
        GameObject root = Obj("Opening Block");
        Ice("Block", 0, root.transform, 4).AddComponent<Opening>();
        return root;
    }

    /// <summary>A gate with a teleport in its gap (child 0), whose halves (children 1, 2) it opens.</summary>
    static GameObject IceTeleport()
    {
        GameObject root = Obj("Ice Teleport");
        GameObject portal = Obj("Teleport", 0, 0, root.transform, "Teleport").Box(0.6f, 2.8f);
        Obj("Ring", 0, 0, portal.transform);
        Obj("Exit", 2, 0, portal.transform);
        Obj("Exit Flash", 2, 0, portal.transform, active: false);
        portal.AddComponent<Teleport>();
        Ice("Top", 6.4f, root.transform);
        Ice("Bottom", -6.4f, root.transform);
        return root;
    }

    /// <summary>A coin group: a CoinParent box around a column of Coins.</summary>
    static GameObject Coins(int n, bool active)
    {
        GameObject group = Obj("Coins", tag: "CoinParent", active: active).Box(0.6f, 0.6f * n);
        for (int i = 0; i < n; i++) Sprite("Coin", 0, 0.6f * (i - (n - 1) / 2f), group.transform, "Coins").gameObject.Box(0.4f, 0.4f);
        return group;
    }

    /// <summary>A creature that waits on a landing spot and hops 4 ahead every 1.3 to 2.5 s.</summary>
    static GameObject Creature(string tag, bool active)
    {
        GameObject c = Sprite(tag + " Squid", tag: tag, active: active).gameObject.Box(0.7f, 0.7f);
        c.AddComponent<Animator>();
        ToCollectMovements move = c.AddComponent<ToCollectMovements>();
        move.min = 1.3f;
        move.max = 2.5f;
        return c;
    }

    /// <summary>A cage that sits in a gate's gap: the Caged squid and its bars (child 0).</summary>
    static GameObject Cage()
    {
        GameObject cage = Obj("Cage", active: false);
        cage.AddComponent<Animator>();
        GameObject squid = Sprite("Caged Squid", 0, 0, cage.transform, "Caged").gameObject.Box(0.6f, 0.6f);
        squid.AddComponent<Animator>();
        ToCollectMovements move = squid.AddComponent<ToCollectMovements>();
        move.disableDie = true;
        move.duration = 1000;
        Sprite("Bars", 0, 0, squid.transform).gameObject.AddComponent<Animator>().enabled = false;
        return cage;
    }

    static GameObject Effect(string name, bool active)
    {
        GameObject e = Obj(name, active: active);
        e.AddComponent<ParticleDisable>().duration = 0.5f;
        return e;
    }

    /// <summary>The challenge's gift, opened by taps (ClickForReward on its child, which ends by destroying the gift).</summary>
    static GameObject Gift(GameObject cam, Movement m)
    {
        GameObject gift = Obj("Gift", active: false);
        GameObject box = Obj("Present Box", 0, 0, gift.transform);
        box.AddComponent<AudioSource>();
        ClickForReward click = box.AddComponent<ClickForReward>();
        click.cam = cam;
        click.movement = m;
        click.present = Sprite("Present", 0, 0, box.transform).transform;
        click.present.gameObject.AddComponent<Animator>().enabled = false;
        click.particles = Obj("Coin Rain", 0, 3, box.transform, active: false);
        click.particles.AddComponent<RewardMove>();
        m.rewardSceneText = Label("Reward Text", "", 0, 2.5f, box.transform, false);
        click.text = m.rewardSceneText.gameObject;
        click.totalCoins = Label("Total Coins", "", 0, -3, box.transform);
        click.bg = Sprite("Backdrop", 0, 0, box.transform).gameObject;
        click.bg.AddComponent<FadeIn>();
        click.au = Obj("Music", 0, 0, box.transform).AddComponent<AudioSource>();
        Fill(click);
        return gift;
    }

    /// <summary>
    /// The tutorial's course, laid at x 0: gates between the hint stops at x 16 to 84, then at 98
    /// a SecIceBlock across the lane that throws the squid back to 84 until it super-dashes past.
    /// </summary>
    static GameObject TutorialCourse()
    {
        GameObject course = Obj("Tutorial Course");
        float[] gaps = { 0.2f, -0.3f, 0.6f, -2.5f, 3, 0.5f, -3, 0, 2.5f, -1, 1.5f, -2, 0, 2, -2, 1, -0.5f };
        for (int i = 0; i < gaps.Length; i++) Gate("Gate", 1.4f, course.transform, true, 18 + 4 * i, gaps[i]);
        Ice("Wall", Mid, Obj("Last Wall", 98, 0, course.transform).transform, 12, "SecIceBlock");
        return course;
    }
}
