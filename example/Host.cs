// The host's part: what the engine and the scene files would do. It builds each scene as the
// engine would load it (objects, components and their inspector fields; art and sounds are blank
// placeholders), steps frames and hands the scripts clicks, touches and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host
/// </summary>
public static class Host
{
    /// <summary>
    /// Units of pointer offset per unit of stick input. It equals JoystickController's default
    /// radius, so 'stick pad 0.5 0' puts the pointer 50 right of centre and reads as an xAxis of
    /// 0.5.
    /// </summary>
    const float JoystickRadius = 100f;

    /// <summary>
    /// BuildMainScene adds one blank clip for each of these names and one for each stage. Menu and
    /// the stages get 60 seconds, the rest 1 second.
    /// </summary>
    static readonly string[] clipNames = { "Menu", "Countdown", "DroneCollision", "LevelComplete", "LevelStart", "GameOver", "Engine" };

    /// <summary>A fresh engine with the build's scenes, opened at the load scene, or in the test launch mode at the main scene with the Warehouse stage.</summary>
    public static void Start(bool test = false)
    {
        Engine.Reset();
        // Scene builders are registered by build index: 0 is the load scene, 1 the main scene, and
        // each stage sits at its StageType value plus 2.
        Engine.SceneBuilders[0] = BuildLoadScene;
        Engine.SceneBuilders[1] = () => BuildMainScene(test);
        // Each foreach iteration has its own stageType, so every lambda builds its own stage
        // rather than the last one.
        foreach (StageType stageType in Enum.GetValues(typeof(StageType)))
            Engine.SceneBuilders[(int)stageType + 2] = () => BuildStageScene(stageType);
        if (!test)
        {
            SceneManager.LoadScene(0);
            return;
        }
        // The test launch loads the main scene alone, then adds the Warehouse stage additively so
        // both run together.
        SceneManager.LoadScene(1);
        SceneManager.LoadScene((int)StageType.Warehouse + 2, LoadSceneMode.Additive);
    }

    /// <summary>Carries out one command of the example's; false for quit.</summary>
    public static bool Execute(string line)
    {
        // Empty entries are dropped, so extra spaces between words are harmless and a blank line
        // does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "quit": return false;
            // wait advances the engine by the given seconds itself and returns before the single
            // Step below.
            case "wait": Engine.Run(Number(words, 1)); return true;
            // The words after click are rejoined with single spaces, so names containing spaces
            // can be clicked.
            case "click": Click(string.Join(" ", words.Skip(1))); break;
            case "stick": Stick(Arg(words, 1), Number(words, 2), Number(words, 3)); break;
            case "release": Find<JoystickController>(Arg(words, 1)).OnPointerUp(new PointerEventData()); break;
            case "touch": Touch(Arg(words, 1)); break;
            case "hit": Hit((int)Number(words, 1)); break;
            case "offline": Engine.Online = false; break;
            case "online": Engine.Online = true; break;
            case "screen": Console.Write(Screen()); break;
            // An unknown command throws before any frame is stepped.
            default: throw new ArgumentException("Unknown command: " + words[0]);
        }
        // Every command except wait, quit and a blank line is followed by one frame, so the
        // scripts react before the next line is read.
        Engine.Step();
        return true;
    }

    /// <summary>
    /// Throws when the word at index is absent; the message quotes the command and that index.
    /// </summary>
    static string Arg(string[] words, int index) =>
        index < words.Length ? words[index] : throw new ArgumentException($"'{words[0]}' needs {index} argument(s)");

    /// <summary>
    /// Invariant culture makes '0.5' parse the same on every locale. A word that is present but not
    /// numeric throws.
    /// </summary>
    static float Number(string[] words, int index) =>
        float.TryParse(Arg(words, index), NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
            ? value : throw new ArgumentException("Not a number: " + words[index]);

    /// <summary>
    /// Matches a component by its object's name or by 'parent/name', among active objects only. The
    /// first match is taken, so a name used twice needs the parent form.
    /// </summary>
    public static T Find<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name || c.transform.parent?.name + "/" + c.name == name)
        ?? throw new ArgumentException($"No active {typeof(T).Name} named {name}");

    public static void Click(string name)
    {
        var button = Find<Button>(name);
        // A non-interactable button is ignored without error, though Execute still steps a frame.
        if (button.interactable) button.onClick.Invoke();
    }

    public static void Stick(string name, float x, float y)
    {
        var joystick = Find<JoystickController>(name);
        // Offsets the pointer from the stick's centre by x and y times the radius, then presses
        // and drags. The stick stays held until a release command.
        var data = new PointerEventData { position = (Vector2)joystick.transform.position + new Vector2(x, y) * JoystickRadius };
        joystick.OnPointerDown(data);
        joystick.OnDrag(data);
    }

    /// <summary>The current drone enters the named trigger: both get OnTriggerEnter.</summary>
    public static void Touch(string name)
    {
        var trigger = Find<Collider>(name);
        var drone = LevelController.Instance.CurrentDrone;
        // The trigger's object receives the drone's collider and the drone receives the trigger,
        // so both sides of the contact are told.
        trigger.SendMessage("OnTriggerEnter", drone.GetComponent<Collider>());
        drone.SendMessage("OnTriggerEnter", trigger);
    }

    /// <summary>The current drone runs into an object on the given layer.</summary>
    public static void Hit(int layer)
    {
        var drone = LevelController.Instance.CurrentDrone;
        // A throwaway object carries the layer. The collision is sent as enter then stay in the
        // same call, and the object is destroyed afterwards.
        var obstacle = new GameObject("Obstacle") { layer = layer };
        var collision = new Collision(obstacle, drone.transform.position, Vector3.zero);
        drone.SendMessage("OnCollisionEnter", collision);
        drone.SendMessage("OnCollisionStay", collision);
        UnityEngine.Object.Destroy(obstacle);
    }

    /// <summary>The active screens and panels, each with its texts and buttons.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        // Each top-level child of every canvas counts as one screen.
        foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
            foreach (Transform screen in canvas.transform)
            {
                if (!screen.gameObject.activeInHierarchy) continue;
                text.AppendLine("[" + screen.name + "]");
                // Only texts on active objects with non-empty strings are listed, since
                // GetComponentsInChildren skips inactive objects by default.
                foreach (var label in screen.GetComponentsInChildren<Text>().Where(t => t.text != ""))
                    text.AppendLine($"  {label.name}: {label.text}");
                // A partly filled image shows its fill as a whole percent, so a fill of 0.25
                // prints as 25 percent. A full image shows just its name.
                var images = screen.GetComponentsInChildren<Image>().Select(i => i.fillAmount < 1 ? $"{i.name} {i.fillAmount:P0}" : i.name).ToList();
                if (images.Any()) text.AppendLine("  images: " + string.Join(", ", images));
                var buttons = screen.GetComponentsInChildren<Button>().Select(b => b.name).ToList();
                if (buttons.Any()) text.AppendLine("  buttons: " + string.Join(", ", buttons));
            }
        return text.ToString();
    }

    /// <summary>
    /// The privacy panel's text and two buttons are set explicitly; Fill then creates any other
    /// referenced children.
    /// </summary>
    static void BuildLoadScene()
    {
        var canvas = New<Canvas>("Canvas");
        var loadScreen = canvas.gameObject.AddComponent<LoadScreenController>();
        var privacyPanel = Child("privacyPanel", canvas.transform);
        Child<Text>("privacyText", privacyPanel.transform).text = "We use your data to run the game. Read our privacy policy and accept it to play.";
        Set(loadScreen, "privacyPanel", privacyPanel);
        Set(loadScreen, "linkButton", NewButton("linkButton", privacyPanel.transform));
        Set(loadScreen, "acceptButton", NewButton("acceptButton", privacyPanel.transform));
        Fill(loadScreen);
    }

    static void BuildMainScene(bool test)
    {
        var camera = New<Camera>("Main Camera");
        // The MainCamera tag lets Camera.main find this camera.
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 3, -6);
        camera.gameObject.AddComponent<CameraController>();

        var audioSystem = New<AudioSystem>("AudioSystem");
        audioSystem.gameObject.AddComponent<DontDestroyOnLoad>();
        // The music source loops. Each other AudioLayer gets one non-looping source, appended in
        // enum order: Gameplay, Environment, UI.
        audioSystem.musicAudioSourceController = NewSource("Music", audioSystem.transform, true);
        foreach (AudioLayer layer in Enum.GetValues(typeof(AudioLayer)))
            if (layer != AudioLayer.Music) audioSystem.sfxAudioSourceControllers.Add(NewSource(layer.ToString(), audioSystem.transform, false));
        // The Menu clip and each stage's clip last 60 seconds, every other named clip 1 second;
        // for example Warehouse is 60 and Countdown is 1.
        audioSystem.audioClips.AddRange(clipNames.Concat(Enum.GetNames(typeof(StageType))).Select(name => Clip(name, name == "Menu" || Enum.IsDefined(typeof(StageType), name) ? 60 : 1)));

        New<AdSystem>("AdSystem");
        New<IAPSystem>("IAPSystem");

        var levelController = New<LevelController>("LevelController");
        var dronesController = Child<DronesController>("Drones", levelController.transform);
        levelController.dronesController = dronesController;
        // One Sparks prefab with a particle system is shared by every drone's collision behaviour.
        var sparks = Engine.Prefab("Sparks");
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<ParticleSystemAutoDisableBehaviour>();
        foreach (DroneType droneType in Enum.GetValues(typeof(DroneType)))
            dronesController.dronePrefabs.Add(NewDronePrefab(droneType, sparks));
        // Fill runs after dronesController is set, so it keeps that child and only recurses into
        // it.
        Fill(levelController);

        // The ViewController sits on the canvas object, so its screens become the canvas children
        // that Screen lists.
        var viewController = New<ViewController>("Canvas");
        viewController.gameObject.AddComponent<Canvas>();
        BuildScreens(viewController);

        var gameController = New<GameController>("GameController");
        // A fresh ConfigData carries the launch mode chosen in Start.
        gameController.configData = ScriptableObject.CreateInstance<ConfigData>();
        gameController.configData.launchMode = test ? LaunchMode.Test : LaunchMode.Normal;
        gameController.viewController = viewController;
        gameController.levelController = levelController;
    }

    static void BuildScreens(ViewController view)
    {
        var levelScreen = Child<LevelScreenController>("levelScreen", view.transform);
        Set(levelScreen, "pauseButton", NewButton("pauseButton", Child("pausePanel", levelScreen.transform).transform));
        var playPanel = Child<PlayPanelController>("playPanel", levelScreen.transform);
        // Fill skips fields ending in Prefab, so this template has to be set here.
        Set(playPanel, "livesImagesPrefab", Child<Image>("lifeImage", Child("livesPanel", playPanel.transform).transform).gameObject);
        Set(playPanel, "noBatteryColor", Color.red);
        Set(levelScreen, "playPanelController", playPanel);
        view.levelScreenController = levelScreen;

        var loadScreen = Child<LevelLoadScreenController>("levelLoadScreen", view.transform);
        // One blank 1x1 thumbnail per drone and per stage, in enum order, so each list has one
        // entry for each enum value.
        Set(loadScreen, "droneThumbs", Enum.GetNames(typeof(DroneType)).Select(_ => (Texture)new Texture2D(1, 1)).ToList());
        Set(loadScreen, "stageThumbs", Enum.GetNames(typeof(StageType)).Select(_ => (Texture)new Texture2D(1, 1)).ToList());
        view.levelLoadScreenController = loadScreen;

        var stageScreen = Child<StageSelectionScreenController>("stageSelectionScreen", view.transform);
        // Each stage gets a panel named after it, holding a select button named after the stage,
        // e.g. WarehousePanel/Warehouse. 'click Warehouse' therefore selects it.
        Set(stageScreen, "stagePanelControllers", Enum.GetValues(typeof(StageType)).Cast<StageType>().Select(stageType =>
        {
            var panel = Child<StagePanelController>(stageType + "Panel", stageScreen.transform);
            Set(panel, "stageType", stageType);
            Set(panel, "selectButton", NewButton(stageType.ToString(), panel.transform));
            Fill(panel);
            return panel;
        }).ToList());
        view.stageSelectionScreenController = stageScreen;

        var iapScreen = Child<IAPMarketScreenController>("iapMarketScreen", view.transform);
        // The item button gets a Text child because the store writes each clone's label through
        // GetComponentInChildren<Text>.
        var itemButton = NewButton("itemButton", iapScreen.transform);
        Child<Text>("label", itemButton.transform);
        Set(iapScreen, "itemButton", itemButton);
        view.iapMarketScreenController = iapScreen;

        var moreGames = Child<MoreGamesPanelController>("moreGamesPanel", view.transform);
        // The title button gets a Text child for the same reason: each clone's label is found
        // through GetComponentInChildren<Text>.
        var titleButton = NewButton("titleButton", moreGames.transform);
        Child<Text>("label", titleButton.transform);
        Set(moreGames, "titleButton", titleButton);
        view.moreGamesPanelController = moreGames;

        var inputModePanel = Child<InputModeSelectionPanelController>("inputModeSelectionPanel", view.transform);
        // Buttons follow InputMode's order, since the panel maps button index i to mode i.
        Set(inputModePanel, "inputModeButtons", Enum.GetNames(typeof(InputMode)).Select(mode => NewButton(mode, inputModePanel.transform)).ToList());
        view.inputModeSelectionPanelController = inputModePanel;

        // Fill runs after the explicit fields so it keeps them. It must also run before the lines
        // below, which use children it creates, such as the navigation panel and the pause screen.
        Fill(view);
        // The stage screen's menu holds only the settings button: its state hears no other.
        foreach (var button in stageScreen.GetComponentInChildren<NavigationPanelController>(true).GetComponentsInChildren<Button>(true))
            if (button.name != "settingsButton") button.gameObject.SetActive(false);
        view.pauseScreenController.gameObject.AddComponent<AudioInOutPanelBehaviour>();
        // Every button, inactive ones included, gets one click-sound behaviour; buttons that
        // already hold one are skipped.
        foreach (var button in view.GetComponentsInChildren<Button>(true))
            if (button.GetComponent<AudioOnClickButtonBehaviour>() == null) button.gameObject.AddComponent<AudioOnClickButtonBehaviour>();
    }

    static GameObject NewDronePrefab(DroneType droneType, GameObject sparks)
    {
        var drone = Engine.Prefab(droneType.ToString());
        // Puts the drone on the Drone layer index, 8.
        drone.layer = (int)CollisionLayer.Drone;
        var droneController = drone.AddComponent<DroneController>();
        drone.AddComponent<Rigidbody>().mass = 10;
        drone.AddComponent<BoxCollider>().size = new Vector3(1, 0.3f, 1);
        drone.AddComponent<Animator>();
        Child<Renderer>("Body", drone.transform);
        droneController.movementBehaviour = drone.AddComponent<DroneMovementBehaviour>();
        droneController.collisionBehaviour = drone.AddComponent<DroneCollisionBehaviour>();
        Set(droneController.collisionBehaviour, "sparksPSPrefab", sparks);
        droneController.landingCollisionBehaviour = drone.AddComponent<DroneLandingCollisionBehaviour>();
        var source = drone.AddComponent<AudioSource>();
        source.clip = Clip("Engine", 1);
        source.loop = true;
        droneController.audioSourceController = drone.AddComponent<AudioSourceController>();
        droneController.droneData = ScriptableObject.CreateInstance<DroneData>();
        droneController.droneData.type = droneType;
        // Speed and acceleration grow by 4 per drone type: Quadcopter 8, Hexacopter 12, Octocopter
        // 16.
        droneController.droneData.speed = droneController.droneData.acceleration = 8 + 4 * (int)droneType;
        return drone;
    }

    static void BuildStageScene(StageType stageType)
    {
        var stage = New<StageController>(stageType.ToString());
        // Fill first creates spawnPoint and collectableItemsController, which the next lines use.
        Fill(stage);
        stage.spawnPoint.position = new Vector3(0, 2, 0);
        var ground = Child<BoxCollider>("Ground", stage.transform);
        ground.gameObject.layer = (int)CollisionLayer.Ground;
        // A 200 by 1 by 200 box centred half a unit down puts its top face level with the stage
        // origin, 2 below the spawn point.
        ground.size = new Vector3(200, 1, 200);
        ground.center = new Vector3(0, -0.5f, 0);
        var items = stage.collectableItemsController;
        // Three coins at x 5, 10 and 15 and two batteries at x -5 and -10, all at height 3 and
        // depth 10. They are named Coin1 and onward and Battery1 and onward for the touch command.
        for (int i = 1; i <= 3; i++) items.coinControllers.Add(NewItem("Coin" + i, CollectableItemType.Coin, new Vector3(i * 5, 3, 10), items.transform));
        for (int i = 1; i <= 2; i++) items.batteryControllers.Add(NewItem("Battery" + i, CollectableItemType.Battery, new Vector3(-i * 5, 3, 10), items.transform));
    }

    static CollectableItemController NewItem(string name, CollectableItemType type, Vector3 position, Transform parent)
    {
        var item = Child<CollectableItemController>(name, parent);
        item.type = type;
        item.transform.position = position;
        // A trigger collider lets Touch find the item by name through Find<Collider>.
        item.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // The pickup clip is named after the type, e.g. CoinPickup, and lasts 0.3 seconds.
        item.gameObject.AddComponent<AudioSource>().clip = Clip(type + "Pickup", 0.3f);
        item.gameObject.AddComponent<AudioSourceController>();
        item.gameObject.AddComponent<Billboard>();
        Child<Renderer>("Body", item.transform);
        return item;
    }

    static AudioSourceController NewSource(string name, Transform parent, bool loop)
    {
        var source = Child<AudioSource>(name, parent);
        source.loop = loop;
        var controller = source.gameObject.AddComponent<AudioSourceController>();
        controller.autoRegister = false;
        return controller;
    }

    /// <summary>
    /// A mono clip at 44100 Hz with seconds times 44100 samples; for example 0.3 seconds gives
    /// 13230 and 60 seconds gives 2646000.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static T New<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's local position at zero under the parent rather than
        // keeping its world position.
        go.transform.SetParent(parent, false);
        return go;
    }

    static T Child<T>(string name, Transform parent) where T : Component => Child(name, parent).AddComponent<T>();

    static Button NewButton(string name, Transform parent) => Child<Button>(name, parent);

    /// <summary>
    /// Walks from the type up to, but not including, MonoBehaviour. Querying each level with
    /// DeclaredOnly lists every field once and also reaches private fields of base classes.
    /// </summary>
    static IEnumerable<FieldInfo> InspectorFields(Type type)
    {
        for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
    }

    /// <summary>
    /// First throws if no such field exists, and SetValue throws if the value's type does not fit.
    /// </summary>
    static void Set(object target, string field, object value) =>
        InspectorFields(target.GetType()).First(f => f.Name == field).SetValue(target, value);

    /// <summary>
    /// Fills every unset inspector field that holds a component with a new child object, named
    /// after the field, and so on down through the children.
    /// </summary>
    static void Fill(Component target)
    {
        foreach (var field in InspectorFields(target.GetType()))
        {
            // A trailing Controller is dropped from the child's name, so playPanelController would
            // create 'playPanel'.
            var name = field.Name.EndsWith("Controller") ? field.Name.Substring(0, field.Name.Length - "Controller".Length) : field.Name;
            // Fields that are already set are kept, and fields ending in Prefab are left as they
            // are.
            if (field.GetValue(target) is null && !field.Name.EndsWith("Prefab"))
            {
                // Transform and GameObject fields get a bare child, and any other component type
                // gets a child with that component added. Fields of other types, such as colours
                // or lists, are left alone.
                if (field.FieldType == typeof(Transform)) field.SetValue(target, Child(name, target.transform).transform);
                else if (field.FieldType == typeof(GameObject)) field.SetValue(target, Child(name, target.transform));
                else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(target, Child(name, target.transform).AddComponent(field.FieldType));
            }
            // Recursion reaches only components on direct children of target, so references to
            // objects elsewhere are not refilled. A playPanel set before Fill is still filled this
            // way, through levelScreen.
            if (field.GetValue(target) is Component child && child.transform.parent == target.transform && !(child is Transform)) Fill(child);
        }
    }
}
