// The game's scenes, built in code as the Unity scenes would hold them, with the fields that an inspector
// would set. Missing art is a blank placeholder: a Material, Sprite or AudioClip with a name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs while Engine.loading is true, so no Awake fires until Load wakes the roots
/// afterwards. Every field set here is therefore in place before the scripts' Awake reads it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// As masks, PlayerLayer is 1 &lt;&lt; 8 = 256 and SceneLayer is 1 &lt;&lt; 9 = 512.
    /// </summary>
    public const int PlayerLayer = 8, SceneLayer = 9;

    /// <summary>The names that MoveController.SetMat knows, in the menu's order.</summary>
    static readonly string[] Skins = { "Red", "Qing", "Perple", "Orange", "Green", "Blue", "Yellow", "Yanghong" };

    /// <summary>
    /// Must run before the first LoadScene, because Load looks the scene up in builders and throws
    /// on an unknown name. GUI.Button flips y using Screen.height.
    /// </summary>
    public static void Register()
    {
        Screen.width = 720;
        Screen.height = 1280;
        SceneManager.builders["Menu"] = BuildMenu;
        SceneManager.builders["Game"] = BuildGame;
        SceneManager.builders["Test"] = BuildTest;
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root. The parent is set before localPosition, so
        // the position is relative to it.
        if (parent) go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new() =>
        Obj(name, parent, position).AddComponent<T>();

    static Button Btn(string name, Transform parent)
    {
        var button = Add<Button>(name, parent);
        // The Image goes on the button's own object and is assigned to button.image.
        button.image = button.gameObject.AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// Each call makes a fresh array of eight Materials. GamePlay.Awake indexes it by the menu's
    /// color id, so Skins' order decides each skin.
    /// </summary>
    static Material[] Materials() => Skins.Select(n => new Material(n)).ToArray();

    static Camera MainCamera(Vector3 position, Vector3 angles, Transform parent = null)
    {
        var camera = Add<Camera>("Main Camera", parent, position);
        // Camera.main finds the camera by this tag. Engine.Visibility does nothing without it.
        camera.gameObject.tag = "MainCamera";
        camera.transform.localEulerAngles = angles;
        return camera;
    }

    /// <summary>Prefabs are active objects under an inactive holder.</summary>
    static Transform Holder()
    {
        GameObject holder = Obj("Prefabs");
        // Engine.Wake and Live both need activeInHierarchy, so scripts on the prefabs never Awake,
        // Start or Update.
        holder.SetActive(false);
        return holder.transform;
    }

    public static void BuildMenu()
    {
        Add<AdsManager>("AdsManager");
        var sound = Add<SoundManager>("SoundManager");
        // SoundManager.GetClip finds clips by name, so these names are the ones PlayBGM and
        // PlayAudio must be given.
        sound.clips = new[] { new AudioClip("bgm"), new AudioClip("grab") };
        // Two sources, so a sound effect replaces only audioSource's clip and leaves the looping
        // music playing.
        sound.bgmSource = sound.gameObject.AddComponent<AudioSource>();
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        Add<ApplicationCheck>("ApplicationCheck");
        MainCamera(new Vector3(0, 1, -10), Vector3.zero);

        Transform canvas = Add<CanvasScaler>("Canvas").transform;
        var menu = Add<MenuView>("MenuView", canvas);
        Transform m = menu.transform;
        menu.PlayernameInputField = Add<InputField>("PlayernameInputField", m);
        menu.btnPlay = Btn("btnPlay", m);
        menu.btnMusic = Btn("btnMusic", m);
        menu.btnPreColor = Btn("btnPreColor", m);
        menu.btnNextColor = Btn("btnNextColor", m);
        menu.btnVideo = Btn("btnVideo", m);
        menu.txtBestScore = Add<Text>("txtBestScore", m);
        menu.txtScore = Add<Text>("txtScore", m);
        menu.txtLevel = Add<Text>("txtLevel", m);
        menu.imgLevel = Add<Image>("imgLevel", m);
        menu.musicon = new Sprite("musicon");
        menu.musicoff = new Sprite("musicoff");
        menu.load = Add<LoadImg>("LoadImg", canvas);
        // LoadImg.Start begins loading the Game scene. Keeping it inactive holds that off until
        // the menu activates it.
        menu.load.gameObject.SetActive(false);
        menu.materials = Materials();
        menu.menuMeshRenderObjs = new MenuMeshRenderObj[10];
        for (int i = 0; i < menu.menuMeshRenderObjs.Length; i++)
        {
            // Models sit 1.5 apart and are centred on 0: model 0 at x = -6.75, model 9 at x =
            // 6.75.
            var model = Add<MenuMeshRenderObj>("MenuModel" + i, null, new Vector3(i * 1.5f - 6.75f, 0, 0));
            model.SkinnedMeshRenderer = model.gameObject.AddComponent<SkinnedMeshRenderer>();
            model.SkinnedMeshRenderer2 = model.gameObject.AddComponent<SkinnedMeshRenderer>();
            menu.menuMeshRenderObjs[i] = model;
        }
    }

    public static void BuildGame()
    {
        var gamePlay = Add<GamePlay>("GamePlay");
        gamePlay.materials = Materials();
        Transform prefabs = Holder();
        gamePlay.sheepPrefab = Sheep(prefabs);
        gamePlay.Player = Leader("Player", Vector3.zero, false);
        // Seven AIs plus the player make eight leaders, one for each skin. GamePlay.Awake skips
        // the player's color id, so m never passes 7.
        gamePlay.AIPlayers = new MoveController[7];
        for (int i = 0; i < gamePlay.AIPlayers.Length; i++)
        {
            // Evenly spaced on a circle of radius 25, offset by half a step. For i = 0, the angle
            // is π/7 ≈ 0.449 and the position is about (10.85, 0, 22.52).
            double angle = (i + 0.5) * 2 * Math.PI / gamePlay.AIPlayers.Length;
            gamePlay.AIPlayers[i] = Leader("AI" + i, new Vector3(25 * (float)Math.Sin(angle), 0, 25 * (float)Math.Cos(angle)), true);
        }
        // Four spawn points at the corners of a 24 by 24 square.
        gamePlay.SpawnSheeps = new[] { new Vector3(-12, 0, -12), new Vector3(12, 0, 12), new Vector3(12, 0, -12), new Vector3(-12, 0, 12) }
            .Select(p => Add<SpawnSheep>("SpawnSheep", null, p)).ToArray();

        Camera camera = MainCamera(new Vector3(0, 15, -8), new Vector3(60, 0, 0));
        var cameraMove = camera.gameObject.AddComponent<CameraMove>();
        cameraMove.camera = camera;
        // f starts at the camera's own position. GamePlay.UpdateCameraConfig later sets it to
        // offest + offset × size; with 10 followers, the offset part is (0, 3, -2).
        cameraMove.f = new Vector3(0, 15, -8);
        cameraMove.offset = new Vector3(0, 0.3f, -0.2f);
        // Only bit 9 (512), the layer that the wall below is put on.
        cameraMove.sceneLayerMask = 1 << SceneLayer;
        gamePlay.cameraMove = cameraMove;

        var wall = Add<MeshMaterial>("Wall", null, new Vector3(0, 2, 14));
        wall.gameObject.tag = "CameraObstruct";
        wall.gameObject.layer = SceneLayer;
        wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        wall.mobile = new Material("Mobile");
        wall.transparent = new Material("Transparent");
        wall.gameObject.AddComponent<MeshRenderer>().material = wall.mobile;

        Transform canvas = Add<CanvasScaler>("Canvas").transform;
        var view = Add<GameView>("GameView", canvas);
        view.txtKillNum = Add<Text>("txtKillNum", view.transform);
        view.txtKillName = Add<Text>("txtKillName", view.transform);
        // The indicator lives under the inactive holder. GameView.CreateIndicator makes an active
        // copy for each leader.
        var indicator = Add<LocationIndicator>("LocationIndicator", prefabs);
        indicator.content = Obj("Content", indicator.transform);
        indicator.txtName = Add<Text>("txtName", indicator.content.transform);
        indicator.txtNum = Add<Text>("txtNum", indicator.content.transform);
        view.indicatorPrefab = indicator;
        gamePlay.gameView = view;

        var over = Add<OverView>("OverView", canvas);
        over.btnPlay = Btn("btnPlay", over.transform);
        over.win = Obj("Win", over.transform);
        over.lose = Obj("Lose", over.transform);
        // Eight rows, one for each leader, matching the eight OverArgs that GamePlay.GameOver
        // builds.
        over.overArgsViews = new OverArgsView[8];
        for (int i = 0; i < over.overArgsViews.Length; i++)
        {
            var row = Add<OverArgsView>("Row" + i, over.win.transform);
            row.gameObject.AddComponent<Image>();
            row.txtSize = Add<Text>("txtSize", row.transform);
            row.txtName = Add<Text>("txtName", row.transform);
            row.txtRank = Add<Text>("txtRank", row.transform);
            row.txtScore = Add<Text>("txtScore", row.transform);
            row.imgDie = Add<Image>("imgDie", row.transform);
            row.ai = new Sprite("ai");
            row.player = new Sprite("player");
            over.overArgsViews[i] = row;
        }
        over.txtRank = Add<Text>("txtRank", over.lose.transform);
        over.txtDes = Add<Text>("txtDes", over.lose.transform);
        over.txtReward = Add<Text>("txtReward", over.lose.transform);
        gamePlay.overView = over;

        var touch = Add<TouchMove>("TouchMove", canvas);
        GameObject joystickBase = Obj("JoystickBase", canvas);
        touch.moveJoys = Add<Joystick>("Joystick", joystickBase.transform);
        // Joystick.Close also deactivates this base, so the stick starts hidden.
        joystickBase.SetActive(false);

        var pool = Add<PoolManager>("PoolManager");
        pool.poolList = ScriptableObject.CreateInstance<ObjectPoolList>();
        // PoolManager.GetObject("LevelUp") finds this entry by its name.
        pool.poolList.PoolList = new List<ObjectPool> { new ObjectPool { name = "LevelUp", prefab = Obj("LevelUp", prefabs) } };
        Add<HideGameObject>("HideGameObject");
        Add<Logw>("Logw");
    }

    static AIMove Sheep(Transform prefabs)
    {
        var sheep = Add<AIMove>("Sheep", prefabs);
        GameObject go = sheep.gameObject;
        go.tag = "AI";
        // Engine.Contacts reports a pair only if one of them is a trigger, so this trigger is what
        // lets the sheep meet the leaders' colliders.
        go.AddComponent<SphereCollider>().isTrigger = true;
        sheep.rig = go.AddComponent<Rigidbody>();
        sheep.meshRenderer = go.AddComponent<SkinnedMeshRenderer>();
        sheep.meshRenderer.material = new Material("Sheep");
        sheep.ani = go.AddComponent<Animation>();
        sheep.navMeshAgent = go.AddComponent<NavMeshAgent>();
        return sheep;
    }

    static MoveController Leader(string name, Vector3 position, bool ai)
    {
        var leader = Add<MoveController>(name, null, position);
        GameObject go = leader.gameObject;
        go.tag = "Player";
        go.layer = PlayerLayer;
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>();
        leader.AI = ai;
        leader.playerMask = 1 << PlayerLayer;
        // The Check child sits 0.5 ahead with a 0.3 trigger. Contacts skips pairs under the same
        // root, so the leader's own collider never sets it off.
        var check = Add<Check>("Check", leader.transform, new Vector3(0, 0, 0.5f));
        check.leader = leader;
        leader.checkCollider = check.gameObject.AddComponent<SphereCollider>();
        leader.checkCollider.isTrigger = true;
        leader.checkCollider.radius = 0.3f;
        leader.triggerFindSheep = go.AddComponent<TriggerFindSheep>();
        leader.followNodes = Add<AIWaypointsContainer>("FollowNodes", leader.transform);
        for (int i = 0; i < 30; i++)
            leader.followNodes.followNodes.Add(Add<FollowNode>("FollowNode" + i, leader.followNodes.transform, new Vector3((i % 5 - 2) * 1.2f, 0, -1.5f - i / 5 * 1.2f)));
        var model = Add<MeshRenderTest>("Model", leader.transform);
        model.moveController = leader;
        leader.skinnedMeshRenderer = model.gameObject.AddComponent<SkinnedMeshRenderer>();
        leader.skinnedMeshRenderer2 = Add<SkinnedMeshRenderer>("Hat", leader.transform);
        leader.nacMeshAgent = go.AddComponent<NavMeshAgent>();
        leader.nacMeshAgent.speed = leader.walkingSpeed;
        // Disabled, so Engine's Live check skips its Update until something enables it.
        leader.nacMeshAgent.enabled = false;
        return leader;
    }

    public static void BuildTest()
    {
        Transform pivot = Obj("Pivot", null, new Vector3(0, 10, -10)).transform;
        // The camera sits at the pivot's origin, tilted 45 degrees. Test moves it through p.
        var test = MainCamera(Vector3.zero, new Vector3(45, 0, 0), pivot).gameObject.AddComponent<Test>();
        test.p = pivot;
        test.sensitivityR = 2;
        test.sensitivityP = 60;
        test.moveSpeed = 10;
        Transform prefabs = Holder();
        test.TopObj = Obj("TopObj", prefabs);
        test.FreeObj = Obj("FreeObj", prefabs);
        test.HideObj = Obj("HideObj", prefabs);
        test.BombBreakObj = Obj("BombBreakObj", prefabs);
        test.PlayerPosObj = Obj("PlayerPosObj", prefabs);
        test.MedicalObj = Obj("MedicalObj", prefabs);
        // Centre -0.1 and height 0.2 put the top of the ground exactly at y = 0.
        Add<BoxCollider>("Ground", null, new Vector3(0, -0.1f, 0)).size = new Vector3(100, 0.2f, 100);
    }
}
