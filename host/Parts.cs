// Scene parts that every scene shares, built by the same code for each scene: only the objects,
// children, components and inspector values the game's code looks up or reads; the art is blank.
using System;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Builds each scene piece from empty GameObjects: Obj makes and places an object, and the
    /// helpers below add the components and inspector values the game's scripts read. Positions are
    /// local to the parent, or world positions when the parent is null.
    /// </summary>
    public static class Parts
    {
        /// <summary>
        /// A bit mask for the Ground layer, for collisionMask and mLayerMask. It is not a layer
        /// index: Block sets go.layer from NameToLayer instead. Being expression-bodied, it is
        /// looked up again on each read.
        /// </summary>
        public static int Ground => LayerMask.GetMask("Ground");

        // ---- building blocks ----
        public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            // SetParent with worldPositionStays false keeps the new object's local values, so the
            // localPosition set next is measured from the parent. With no parent, x and y are
            // world coordinates.
            if (parent != null) go.transform.SetParent(parent, false);
            // z is always 0 here. Layer, which needs a depth for parallax, overwrites
            // localPosition afterwards.
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
            => Obj(name, parent, x, y).AddComponent<T>();

        public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float ox = 0, float oy = 0)
        {
            var b = go.AddComponent<BoxCollider2D>();
            b.size = new Vector2(w, h);
            // The offset is in the object's local units, which is how a hitbox sits in front of a
            // body facing left: ox = -0.22 moves it toward negative x.
            b.offset = new Vector2(ox, oy);
            b.isTrigger = trigger;
            return b;
        }

        /// <summary>A floor or wall on the Ground layer; tag "Through" makes a one-way platform.</summary>
        public static GameObject Block(string name, Transform parent, float x, float y, float w, float h, string tag = "Ground")
        {
            var go = Obj(name, parent, x, y);
            // The layer index, not the mask, goes on the object. Controller2D casts against
            // Parts.Ground, so only objects on this layer stop movers.
            go.layer = LayerMask.NameToLayer("Ground");
            go.tag = tag;
            go.AddComponent<SpriteRenderer>();
            // Not a trigger, so the box is solid. A block at y with height h spans y - h/2 to y +
            // h/2; for example, Ending's floor at y -0.5 with height 1 has its top at 0.
            Box(go, w, h, false);
            return go;
        }

        public static Animator Anim(GameObject go, string controller)
        {
            var a = go.AddComponent<Animator>();
            // A null controller leaves the Animator without a controller; effectPos on the player
            // is built that way. Otherwise the controller is loaded from Resources under "Anim/".
            if (controller != null) a.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/" + controller);
            return a;
        }

        public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0)
        {
            var go = Obj(name, parent, x, y);
            // Every UI object built here gets a RectTransform, so the canvas helpers below all go
            // through Ui.
            go.AddComponent<RectTransform>();
            return go;
        }

        public static TextMeshProUGUI Label(string name, Transform parent, float x = 0, float y = 0)
            => Ui(name, parent, x, y).AddComponent<TextMeshProUGUI>();

        public static Text Text(string name, Transform parent, float x = 0, float y = 0)
            => Ui(name, parent, x, y).AddComponent<Text>();

        /// <summary>A menu: a cursor (a sprite, so `look` shows where it is), a position and a label a row.</summary>
        public static (GameObject root, GameObject cursor, GameObject[] pos, GameObject[] text, GameObject bg) Menu(string name, Transform parent, int rows)
        {
            var root = Ui(name, parent);
            var bg = Ui("bg", root.transform);
            bg.AddComponent<Image>();
            var cursor = Ui("cursor", root.transform);
            cursor.AddComponent<SpriteRenderer>();
            var pos = new GameObject[rows];
            var text = new GameObject[rows];
            // Rows go downward one unit apart: each cursor stop sits at x -1 and its label at x 0,
            // both at y = -i. With rows = 4 the stops are at y 0, -1, -2 and -3.
            for (int i = 0; i < rows; i++)
            {
                pos[i] = Ui("pos" + i, root.transform, -1, -i);
                text[i] = Label("text" + i, root.transform, 0, -i).gameObject;
            }
            return (root, cursor, pos, text, bg);
        }

        // ---- the managers every scene has ----
        /// <summary>GameManager, camera, sound, text, effects, items, saves and enemies; the player comes after.</summary>
        public static GameManager Managers(Player player)
        {
            // GameManager is made first and given the player, so the player must already be built
            // (MakePlayer) before Managers is called.
            var gm = Add<GameManager>("GameManager", null);
            gm.mPlayer = player;
            gm.mPlayerObj = player.gameObject;
            Camera();
            Sound();
            Text();
            Add<EquipmentDB>("EquipmentDB", null);
            Add<EffectManger>("EffectManger", null);
            Add<SaveManager>("SaveManager", null);
            return gm;
        }

        public static Camera Camera()
        {
            var go = Obj("MainCamera", null, 0, 0);
            go.tag = "MainCamera";
            // This sets the world position after Obj. z = -10 puts the camera in front of the
            // sprites, which all sit at z 0 unless Layer moves them.
            go.transform.position = new Vector3(0, 0, -10);
            var cam = go.AddComponent<Camera>();
            // The orthographic size is half the view's height, so the camera shows 2.4 units top
            // to bottom.
            cam.orthographicSize = 1.2f;
            go.AddComponent<ProCamera2D>();
            go.AddComponent<ProCamera2DCameraWindow>();
            go.AddComponent<ProCamera2DForwardFocus>();
            go.AddComponent<ProCamera2DShake>();
            go.AddComponent<ProCamera2DNumericBoundaries>();
            go.AddComponent<ProCamera2DRooms>();
            go.AddComponent<mCameraManager>();
            return cam;
        }

        /// <summary>SoundManager with its BGM and SE players; clip lists cover every index played.</summary>
        public static SoundManager Sound()
        {
            var sm = Add<SoundManager>("SoundManager", null);
            // Clips are named bgm0 to bgm7 and se0 to se63, so the BGM player takes indices 0 to 7
            // and the SE player 0 to 63.
            Clips(sm.gameObject, "BGM", "bgm", 8);
            Clips(sm.gameObject, "SE", "se", 64);
            return sm;
        }

        static void Clips(GameObject parent, string name, string clip, int count)
        {
            var go = Obj(name, parent.transform);
            go.AddComponent<AudioSource>();
            var sp = go.AddComponent<SoundPlayer>();
            // The list is filled in index order, so clip i is named clip + i.
            for (int i = 0; i < count; i++) sp.audioClipList.Add(new AudioClip { name = clip + i });
        }

        /// <summary>TextManager with a font for each language.</summary>
        public static TextManager Text()
        {
            var tm = Add<TextManager>("TextManager", null);
            // One font for each language, loaded from Resources under "Font/".
            tm.mJpFont = Resources.Load<TMP_FontAsset>("Font/jp");
            tm.mEnFont = Resources.Load<TMP_FontAsset>("Font/en");
            tm.mChFont = Resources.Load<TMP_FontAsset>("Font/ch");
            return tm;
        }

        // ---- the player ----
        /// <summary>The Player with every component and child Player and PlayerInputManger look up.</summary>
        public static Player MakePlayer(float x, float y)
        {
            var go = Obj("Player", null, x, y);
            go.tag = "Player";
            go.layer = LayerMask.NameToLayer("Player");
            go.AddComponent<SpriteRenderer>();
            // This solid box is 0.2 by 0.4, so the player's feet are at y - 0.2. Ending places the
            // player at y 0.2, on the top of its floor at 0.
            Box(go, 0.2f, 0.4f, false);
            go.AddComponent<Controller2D>().collisionMask = Ground;
            var input = go.AddComponent<PlayerInput>();
            // The actions asset is assigned before PlayerInputManger receives this PlayerInput
            // through mNewInputSystem.
            input.actions = InputActionAsset.Load("Input/PlayerInput");
            go.AddComponent<PlayerInputManger>().mNewInputSystem = input;
            var player = go.AddComponent<Player>();
            go.AddComponent<PlayerMove>();
            go.AddComponent<PlayerStateMachine>();
            Anim(go, "Player");
            go.AddComponent<GhostSprites>();
            go.AddComponent<PlayerSkill>();
            go.AddComponent<HitStopAnim.Pause>();
            go.AddComponent<playerItem>();
            go.AddComponent<PlayerDash>();
            go.AddComponent<PlayerSquat>();
            go.AddComponent<PlayerThrowWepon>();
            go.AddComponent<PlayerAirDownAtk>();
            go.AddComponent<PlayerUpAtk>();
            // The jump checks against the same Ground mask as Controller2D.
            go.AddComponent<PlayerJump>().mLayerMask = Ground;
            go.AddComponent<PlayerAtk>();

            // The child name keeps its spelling because it is passed as a string. This trigger,
            // 0.16 by 0.36, sits inside the 0.2 by 0.4 body box, so hits register slightly inside
            // the solid outline.
            var dmg = Obj("damegeCol", go.transform);
            dmg.tag = "PlayerDamageCol";
            dmg.layer = LayerMask.NameToLayer("Player");
            Box(dmg, 0.16f, 0.36f, true);
            dmg.AddComponent<PlayerDamage>();

            // The sprite faces left at scale +1, so the swing's box sits at negative local x.
            var atk = Obj("crossdAttackCol", go.transform);
            atk.tag = "wepon";
            // The swing is on the P_Bullet layer with tag "wepon", apart from the player's own
            // layer and the damegeCol tag.
            atk.layer = LayerMask.NameToLayer("P_Bullet");
            // The box is 0.4 wide with offset -0.22, so it covers local x -0.42 to -0.02. It
            // starts disabled.
            Box(atk, 0.4f, 0.36f, true, -0.22f, 0).enabled = false;
            var atkColi = atk.AddComponent<p_AttackColi>();
            atkColi.mPlayerObj = go;
            // The hit effect spawns at x -0.3, inside the swing box's span.
            atkColi.mHitEffectPos = Obj("hitEffectPos", atk.transform, -0.3f, 0).transform;

            // Muzzle and grab points are at negative x, in front. shotUnit is behind and above at
            // (0.15, 0.3).
            Obj("ShotPos", go.transform, -0.15f, 0.05f);
            Obj("LookAtObj", go.transform);
            Obj("damagePos", go.transform, 0, 0.25f);
            // effectPos has an Animator with no controller.
            Anim(Obj("effectPos", go.transform, -0.1f, 0), null);
            Obj("grabPos", go.transform, -0.15f, 0);
            Obj("shotUnit", go.transform, 0.15f, 0.3f);

            // The shot unit is a root object, not a child of the player. It starts at the player's
            // spawn point and is reached through player.mShotUnit.
            var unit = Add<PlayerShotUnit>("PlayerShotUnit", null, x, y);
            unit.mHealIcon = Obj("healIcon", unit.transform);
            player.mShotUnit = unit.gameObject;
            return player;
        }

        // ---- stage pieces ----
        /// <summary>A checkpoint (PlayerReStartPos) whose first child is the fire lit on touch.</summary>
        public static GameObject CheckPoint(Transform parent, int no, float x, float y)
        {
            var go = Obj("checkPoint" + no, parent, x, y);
            // The touch area is a 0.3 by 0.6 trigger centred on the checkpoint.
            Box(go, 0.3f, 0.6f, true);
            go.AddComponent<PlayerReStartPos>().mNo = no;
            // The fire must stay the first child, since it is made right after the components and
            // before any other child.
            Obj("fire", go.transform).AddComponent<SpriteRenderer>();
            return go;
        }

        /// <summary>A rest area that saves into checkpoint no; the up-key prompt fades in on entry.</summary>
        public static restArea RestArea(Transform parent, int no, float x, float y)
        {
            var rest = Add<restArea>("restArea" + no, parent, x, y);
            // The rest area's trigger is 0.6 square, centred on it.
            Box(rest.gameObject, 0.6f, 0.6f, true);
            rest.mNo = no;
            rest.mUpIcon = Add<SpriteRenderer>("upIcon", rest.transform, 0, 0.5f);
            rest.mUpKey = Add<SpriteRenderer>("upKey", rest.transform, 0, 0.7f);
            // A chained assignment sets both prompt sprites to alpha 0, so they stay invisible
            // until faded in.
            rest.mUpIcon.color = rest.mUpKey.color = new Color(1, 1, 1, 0);
            return rest;
        }

        // ---- gimmicks ----
        /// <summary>A stone lamp whose first child, the fire, lights when the player touches it.</summary>
        public static stoneLight StoneLight(Transform parent, float x, float y)
        {
            var lamp = Add<stoneLight>("stoneLight", parent, x, y);
            Box(lamp.gameObject, 0.3f, 0.6f, true);
            // The fire is the lamp's only child, 0.4 above its centre.
            Obj("fire", lamp.transform, 0, 0.4f).AddComponent<SpriteRenderer>();
            return lamp;
        }

        /// <summary>A door (a wall on the Ground layer) whose child switch, reaching past both faces,
        /// opens it when the player, an enemy shot or a thrown weapon touches it.</summary>
        public static GameObject SwitchDoor(Transform parent, float x)
        {
            // The door is centred at y 1 with height 2, so it spans y 0 to 2 in the parent's
            // space, standing on a floor whose top is at 0.
            var door = Block("switchDoor", parent, x, 1, 0.2f, 2);
            var sw = Obj("switch", door.transform);
            // The switch trigger is 0.8 wide while the door is 0.2, so it reaches 0.3 past each
            // face and can be touched from either side.
            Box(sw, 0.8f, 2, true);
            Anim(sw, "SwitchDoor");
            sw.AddComponent<GimmickSwitchDoor>();
            return door;
        }

        /// <summary>The fire-wisp ring's spawner: its trigger spawns the ring (EnemyManager.mFireBallPref)
        /// once the player has stood in it for a second.</summary>
        public static GimmickEnemySpawner Spawner(Transform parent, float x, float y)
        {
            var spawner = Add<GimmickEnemySpawner>("GimmickEnemySpawner", parent, x, y);
            // The spawner's area is a 0.4 by 1 trigger.
            Box(spawner.gameObject, 0.4f, 1, true);
            return spawner;
        }

        /// <summary>The keyboard and pad prompts, faded in while the player stands in the trigger;
        /// the input mode shows one of them.</summary>
        public static InputSwitchUI InputPrompt(Transform parent, float x, float y)
        {
            var ui = Add<InputSwitchUI>("InputSwitchUI", parent, x, y);
            Box(ui.gameObject, 1, 1, true);
            ui.mKeyBoardUI = Obj("keyboard", ui.transform, 0, 0.7f);
            ui.mButtonUI = Obj("pad", ui.transform, 0, 0.7f);
            // Both prompts sit at the same spot, 0.7 above the trigger, and start at alpha 0. The
            // chained assignment sets the pad's colour first and then the keyboard's.
            ui.mKeyBoardUI.AddComponent<SpriteRenderer>().color = ui.mButtonUI.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            return ui;
        }

        /// <summary>The backgrounds: a far layer that BGScroller moves by a share of the camera's
        /// move, and two layers that parallax moves against the camera by their z.</summary>
        public static void Backgrounds(Transform parent)
        {
            var far = Add<BGScroller>("bgFar", parent, 0, 1);
            far.gameObject.AddComponent<SpriteRenderer>();
            // scrollSpeed is private, so it is set through reflection. The name must match the
            // field exactly, since GetField returns null when no field matches. (0.8, 0) scrolls
            // on x only.
            typeof(BGScroller).GetField("scrollSpeed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(far, new Vector2(0.8f, 0));
            var layers = Add<parallax>("parallax", parent);
            // Only the middle and near layers are parallax's bgs; the far layer is moved by
            // BGScroller alone.
            layers.smooting = 10;
            // The middle layer gets z 0.6 and the near layer z 0.3. Parallax moves each against
            // the camera by its z.
            layers.bgs = new[] { Layer("bgMiddle", layers.transform, 0.6f), Layer("bgNear", layers.transform, 0.3f) };
        }

        static Transform Layer(string name, Transform parent, float z)
        {
            var go = Obj(name, parent);
            // This replaces the position Obj gave (0, 0, 0), so the z set here is the one parallax
            // reads.
            go.transform.localPosition = new Vector3(0, 1, z);
            go.AddComponent<SpriteRenderer>();
            return go.transform;
        }

        /// <summary>The boss kill's slow motion and post effect, on a volume with both overrides.</summary>
        public static BossKillFade BossKillFade(Transform parent)
        {
            var go = Obj("BossKillFade", parent);
            var volume = go.AddComponent<Volume>();
            // Color Adjustments is added active. Depth Of Field starts inactive, so it has no
            // effect until something turns it on.
            volume.profile.Add<ColorAdjustments>();
            volume.profile.Add<DepthOfField>().active = false;
            var fade = go.AddComponent<BossKillFade>();
            // BossKillFade reaches the overrides through postVolume, the same Volume it shares an
            // object with.
            fade.postVolume = volume;
            return fade;
        }

        /// <summary>The boss conversations' window and text (ConvasetionManager).</summary>
        public static ConvasetionManager Conversation(Transform canvas)
        {
            var go = Ui("Conversation", canvas);
            var cm = go.AddComponent<ConvasetionManager>();
            cm.mWindow = Ui("window", go.transform);
            cm.mWindow.AddComponent<Image>();
            // The text is a child of the window, so it moves with it.
            cm.mText = Label("text", cm.mWindow.transform);
            return cm;
        }

        // ---- the UI ----
        /// <summary>The play screen's canvas: CanvasRoot, the status UI and the status-up panel.</summary>
        public static GameObject Canvas()
        {
            // The boss bar is made first, so its PlayerHP wakes before StatusUIManager hides it.
            var boss = Ui("UI_BossHPBar", null);
            var canvas = Ui("Canvas", null);
            boss.transform.SetParent(canvas.transform, false);
            // The canvas is sized 1920 by 1080. The boss bar is parented before this, with
            // worldPositionStays false.
            canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
            canvas.AddComponent<CanvasScaler>();
            var root = canvas.AddComponent<CanvasRoot>();
            var save = Ui("saveIcon", canvas.transform);
            save.AddComponent<Image>();
            root.mSaveAnime = save.AddComponent<SaveAnimeController>();

            var status = canvas.AddComponent<StatusUIManager>();
            var header = Ui("header", canvas.transform);
            root.mHeaderUI = header;
            var hp = Ui("HPBar", header.transform);
            // The HP bar has exactly 12 block images, hp0 to hp11, under HPBar, which is the
            // object PlayerHPBlock is added to.
            for (int i = 0; i < 12; i++) Ui("hp" + i, hp.transform).AddComponent<Image>();
            status.mHPBarObj = hp.AddComponent<PlayerHPBlock>().gameObject;
            var sp = Ui("SkillBar", header.transform);
            sp.AddComponent<Slider>();
            // StatusUIManager holds the bar objects themselves through mHPBarObj and mSkillBarObj.
            status.mSkillBarObj = sp.AddComponent<UIValueSlider>().gameObject;
            var frame = Ui("UI_attackitemFlame", header.transform);
            Text("itemNumber", frame.transform);
            Ui("itemIcon", frame.transform).AddComponent<Image>();
            var coin = Ui("coin", canvas.transform);
            root.mCoin = coin;
            // Two commonText texts: one under the coin root held by CanvasRoot, and one directly
            // on the canvas.
            Text("coinText", coin.transform).gameObject.AddComponent<commonText>();
            Text("PlayerHeadCoin", canvas.transform).gameObject.AddComponent<commonText>();

            boss.AddComponent<Slider>();
            Text("Heattext", boss.transform);
            // PlayerHP is added after the Slider and Heattext on the same object and before the
            // BossIcon child.
            boss.AddComponent<PlayerHP>();
            var icon = Ui("BossIcon", boss.transform);
            icon.AddComponent<Image>();
            icon.AddComponent<BossHpIcon>();

            status.mStatusUpPanel = StatusUpPanel(canvas.transform);
            return canvas;
        }

        static GameObject StatusUpPanel(Transform parent)
        {
            var panel = Ui("StatusUpPanel", parent);
            var shop = panel.AddComponent<StatuUpManager>();
            var root = Ui("root", panel.transform);
            // The label array keeps a fixed layout: indexes 0 to 2 are the hpUp, spUp and
            // shurikenUp rows in that order, 3 is return and 4 is title.
            var labels = new TextMeshProUGUI[5];
            string[] rows = { "hpUp", "spUp", "shurikenUp" };
            for (int i = 0; i < 3; i++)
            {
                // Rows are laid out along x, at 0, 1 and 2. Each has its own coinValue text, which
                // mTexts does not include.
                var row = Ui(rows[i], root.transform, i, 0);
                Text("coinValue", row.transform);
                labels[i] = Label("label", row.transform);
            }
            labels[3] = Label("return", panel.transform, 0, -1);
            labels[4] = Label("title", panel.transform, 0, 1);
            shop.mTexts = labels;
            return panel;
        }

        /// <summary>The option screen: BGM and SE rows, five resolutions and return.</summary>
        public static OptionManager Options(Transform parent)
        {
            var root = Ui("OptionManager", parent);
            var om = root.AddComponent<OptionManager>();
            om.mCursol = Ui("cursor", root.transform);
            om.mCursol.AddComponent<SpriteRenderer>();
            om.mBG = Ui("bg", root.transform);
            om.mCursolPos = new GameObject[8];
            // There are eight cursor stops at y 0 to -7, matching the rows built below: BGM at 0,
            // SE at -1, the five sizes at -2 to -6 and return at -7.
            for (int i = 0; i < 8; i++) om.mCursolPos[i] = Ui("pos" + i, root.transform, -1, -i);
            // An empty array rather than null.
            om.mObjs = new GameObject[0];

            var so = Ui("SoundOption", root.transform).AddComponent<SoundOption>();
            so.mBGMobj = Ui("BGM", so.transform, 0, 0);
            so.mSEobj = Ui("SE", so.transform, 0, -1);
            so.mBGMSlider = Ui("Slider", so.mBGMobj.transform).AddComponent<Slider>();
            so.mSESlider = Ui("Slider", so.mSEobj.transform).AddComponent<Slider>();
            // mText[0] belongs to BGM and mText[1] to SE, each a child of its row.
            so.mText = new[] { Label("label", so.mBGMobj.transform), Label("label", so.mSEobj.transform) };
            so.mText[0].text = "BGM";
            so.mText[1].text = "SE";
            om.mSoundOptionObj = so.gameObject;
            om.mSoundOption = so;

            var ro = Ui("ResolutionOption", root.transform).AddComponent<ResolutionOption>();
            ro.mText = new TextMeshProUGUI[5];
            // Five resolution labels, size0 to size4, from y -2 down to -6.
            for (int i = 0; i < 5; i++) ro.mText[i] = Label("size" + i, ro.transform, 0, -2 - i);
            om.mResolutionOptionObj = ro.gameObject;
            om.mResolutionOption = ro;
            var back = Label("return", root.transform, 0, -7);
            // The return label is also held as mRetrunObj.
            om.mText = new[] { back };
            om.mRetrunObj = back.gameObject;
            return om;
        }

        /// <summary>The title's canvas: the Title menu with its save-slot and language menus.</summary>
        public static GameObject TitleCanvas(OptionManager options)
        {
            var titleCanvas = Ui("CanvasTitle", null);
            titleCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
            titleCanvas.AddComponent<CanvasScaler>();
            titleCanvas.AddComponent<CanvasRootTitle>();
            // The title menu has 4 rows, the save menu 5 rows and the language menu 4 rows. All
            // three are placed at the canvas origin.
            var t = Menu("Title", titleCanvas.transform, 4);
            var title = t.root.AddComponent<Title>();
            title.mCursol = t.cursor;
            title.mCursolPosObj = t.pos;
            title.mTextObj = t.text;
            title.mBG = t.bg;
            // The option screen is built by the caller beforehand and shared, not made here.
            title.mOptionManager = options;
            var s = Menu("SaveMenu", titleCanvas.transform, 5);
            var save = s.root.AddComponent<SaveUITop>();
            save.mCursol = s.cursor;
            save.mCursolPosObj = s.pos;
            save.mTextObj = s.text;
            save.mBG = s.bg;
            // The save and language menus are reachable only through Title's references, not
            // through the canvas root.
            title.mSaveMenu = save;
            var l = Menu("LanguageMenu", titleCanvas.transform, 4);
            var lang = l.root.AddComponent<LanguageOption>();
            lang.mCursol = l.cursor;
            lang.mCursolPosObj = l.pos;
            lang.mTextObj = l.text;
            lang.mBG = l.bg;
            title.mLanguageOption = lang;
            return titleCanvas;
        }

        /// <summary>The in-game menu the Option key opens, with its own option screen.</summary>
        public static GameOptionTopMenu GameMenu(Transform parent, OptionManager options)
        {
            // A two-row menu. It uses the OptionManager passed in for its option screen.
            var m = Menu("GameOptionTopMenu", parent, 2);
            var menu = m.root.AddComponent<GameOptionTopMenu>();
            menu.mCursol = m.cursor;
            menu.mCursolPosObj = m.pos;
            menu.mTextObj = m.text;
            menu.mBG = m.bg;
            menu.mOptionManager = options;
            return menu;
        }
    }
}
