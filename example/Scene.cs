/*
 * Builds in code the objects and components Program drives. These are a GUI root with
 * GUIController and its panels, the service singletons, the camera, and a vehicle prefab under an
 * inactive Prefabs holder. It also builds the map, the parking area, the crate collector, and a
 * GameManager with four inactive levels. Every object is created by Make, which parents through
 * Holder, so anything built under a Panel lands in that panel's Content child. Program finds
 * several of these objects by the names and tags given here, such as Up, Down, Obstacle, Map and
 * CrateCollector, so renaming one means changing that lookup too.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scene that Unity would load, with the game's scripts and their fields set as the
/// scene sets them. Nothing wakes until the first frame runs.
/// </summary>
public static class Scene
{
    public static void Build(VehicleManager.VehicleTypes vehicleType)
    {
        GameObject root = Make("UI Root", null);
        root.AddComponent<UIRoot>();
        GUIController gui = root.AddComponent<GUIController>();

        // Each Panel gets a PanelAnimation and a Content child, and later children made under it
        // go into that Content.
        gui.panelChooseRide = Panel("ChooseRide", root);
        gui.panelChooseMode = Panel("ChooseMode", root);
        // One Lock sprite per game mode, each with a LockMode set to its mode, so a new GameModes
        // value also gets a lock.
        foreach (GameManager.GameModes mode in Enum.GetValues(typeof(GameManager.GameModes)))
        {
            Sprite("Lock " + mode, gui.panelChooseMode).gameObject.AddComponent<LockMode>().mode = mode;
        }
        Sprite("UltimateLock", gui.panelChooseMode).gameObject.AddComponent<UltimateLock>();

        gui.panelLevels = Panel("Levels", root);
        // Made under Levels and so placed in its Content; GUIController keeps its transform as the
        // level grid.
        gui.levelGrid = Make("Grid", gui.panelLevels).transform;
        // Buttons are made from level 3 down to 0, so Level03 is the grid's first child. Names pad
        // to two digits (Level00), while the button label shows "0".
        for (int level = 3; level >= 0; level--)
        {
            GameObject button = Make("Level" + level.ToString("00"), gui.levelGrid.gameObject);
            Label("Label", button, level.ToString());
            // Named Info and Stars so that Program's Describe leaves them out of label paths.
            GameObject info = Make("Info", button);
            Label("Label - score", info, "");
            Sprite("Lock", info);
            GameObject stars = Make("Stars", info);
            // Stars are also made in descending order, Star3 first.
            for (int star = 3; star >= 1; star--)
            {
                Sprite("Star" + star, stars);
            }
        }

        gui.panelSettings = Panel("Settings", root);
        gui.panelPause = Panel("Pause", root);
        gui.panelSummary = Panel("Summary", root);
        gui.summaryLevel = Label("Mission", gui.panelSummary);
        gui.summaryScore = Label("Score", gui.panelSummary);
        gui.summaryTime = Label("Time", gui.panelSummary);
        gui.summaryBestTime = Label("BestTime", gui.panelSummary);
        gui.summaryTargetTime = Label("TargetTime", gui.panelSummary);
        // summaryStars keeps Star1 to Star3 in ascending order, unlike the level buttons' stars.
        gui.summaryStars = new[] { Sprite("Star1", gui.panelSummary), Sprite("Star2", gui.panelSummary), Sprite("Star3", gui.panelSummary) };
        gui.panelSummaryFailed = Panel("SummaryFailed", root);
        gui.summaryFailedLevel = Label("Mission", gui.panelSummaryFailed);
        gui.summaryFailedBestTime = Label("BestTime", gui.panelSummaryFailed);
        gui.summaryFailedTargetTime = Label("TargetTime", gui.panelSummaryFailed);
        // Both labels are named Rank: index 0 sits on the win summary and index 1 on the failed
        // one.
        gui.worldRanks = new[] { Label("Rank", gui.panelSummary), Label("Rank", gui.panelSummaryFailed) };

        gui.panelGame = Panel("Game", root);
        gui.smallLevel = Label("Level", gui.panelGame);
        // BigLevelBox has no Content child, so the label is its direct child.
        gui.bigLevel = Label("BigLevel", Make("BigLevelBox", gui.panelGame));
        gui.crateCounter = Label("Crates", gui.panelGame);
        // Program's press and release commands find these buttons by the names Up and Down.
        Make("Up", gui.panelGame).AddComponent<LifterButtons>().type = LifterButtons.LifterButtonTypes.up;
        Make("Down", gui.panelGame).AddComponent<LifterButtons>().type = LifterButtons.LifterButtonTypes.down;
        // ProgressBar is not a panel, so Fill and the three labels are its direct children.
        gui.progressBar = Make("ProgressBar", gui.panelGame);
        gui.progressBarValue = Sprite("Fill", gui.progressBar);
        gui.parkingAcc = Label("Parked", gui.progressBar);
        gui.parkingSpeedLabel = Label("Speed", gui.progressBar);
        // The only label given text at build time.
        gui.parkingEngineWarning = Label("EngineWarning", gui.progressBar, "Stop the engine!");

        gui.panelShop = Panel("Shop", root);
        gui.panelUnlockLevel = Panel("UnlockLevel", root);
        gui.levelsToUnlock = Label("LevelNumber", gui.panelUnlockLevel);
        // Clicking UnlockOne offers the single-level unlock product.
        Make("UnlockOne", gui.panelUnlockLevel).AddComponent<ShopButtons>().product = PluginsConfiguration.ShopItems.unlockLevel;
        gui.panelAdNotAvailable = Panel("AdNotAvailable", root);
        gui.panelContinue = Panel("Continue", root);
        gui.panelBuyContinue = Panel("BuyContinue", root);
        gui.panelsHelp = new[] { Panel("Help1", root), Panel("Help2", root), Panel("Help3", root) };
        gui.panelMoreGames = Panel("MoreGames", root);
        // MoreGames and the help pages start hidden, so Program's Screen skips them and everything
        // beneath.
        gui.panelMoreGames.SetActive(false);
        Array.ForEach(gui.panelsHelp, page => page.SetActive(false));
        gui.panelFirstSteering = Panel("FirstSteering", root);
        gui.panelVideoUnlockLevels = Panel("VideoUnlockLevels", root);
        gui.panelVideoUnlockCars = Panel("VideoUnlockCars", root);
        gui.panelVideoAddProtection = Panel("VideoAddProtection", root);
        gui.protectionsFromGameModeLabel = Label("Protections", gui.panelVideoAddProtection);
        gui.panelShopPaid = Panel("ShopPaid", root);
        // The paid shop and paid protection panels start hidden as well.
        gui.panelShopPaid.SetActive(false);
        gui.panelVideoAddProtectionPaid = Panel("VideoAddProtectionPaid", root);
        gui.panelVideoAddProtectionPaid.SetActive(false);

        gui.panelTutorial = Panel("Tutorial", root);
        // Program's Click falls back to this controller, and ParkingArea reaches it through
        // panelTutorial. Its seven sub-panels sit inside the tutorial panel's Content.
        TutorialController tutorial = gui.panelTutorial.AddComponent<TutorialController>();
        tutorial.tutorialWelcome = Panel("TutorialWelcome", gui.panelTutorial);
        tutorial.tutorialCrate = Panel("TutorialCrate", gui.panelTutorial);
        tutorial.tutorialCollector = Panel("TutorialCollector", gui.panelTutorial);
        tutorial.tutorialCrateStart = Panel("TutorialCrateStart", gui.panelTutorial);
        tutorial.tutorialParking = Panel("TutorialParking", gui.panelTutorial);
        tutorial.tutorialParkingStart = Panel("TutorialParkingStart", gui.panelTutorial);
        tutorial.tutorialEnd = Panel("TutorialEnd", gui.panelTutorial);

        // Each service gets its own root object.
        Make("Clock", null).AddComponent<Timer>();
        Make("AdsManager", null).AddComponent<AdsManager>();
        Make("ShopController", null).AddComponent<ShopController>();
        Make("UnityTracking", null).AddComponent<UnityTracking>();

        // Starts at (0, 5, -10); the MainCamera tag is what Camera.main finds.
        GameObject camera = Make("Main Camera", null, 0, 5, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The follow camera keeps its default distance and height; no target is set here.
        camera.AddComponent<CamSmoothFollow>();

        // Prefabs are assets, not scene objects: an inactive holder keeps them asleep.
        GameObject prefabs = Make("Prefabs", null);
        // Set inactive before anything is placed under it.
        prefabs.SetActive(false);
        VehicleManager vehicles = Make("VehicleManager", null).AddComponent<VehicleManager>();
        vehicles.vehicleType = vehicleType;
        // Holds only the chosen type's prefab, so GameManager.cars is 1 and its progress arrays
        // cover one vehicle.
        vehicles.vehiclePrefabs = new[] { Vehicle(vehicleType, prefabs) };

        Map map = Make("Map", null).AddComponent<Map>();
        // The pointer prefab sleeps under Prefabs. The three fixed pointers are Map children, so
        // Program's map line lists them.
        map.cratePrefab = Make("CratePointer", prefabs);
        map.playerPointer = Make("PlayerPointer", map.gameObject).transform;
        map.parkingAreaPointer = Make("ParkingPointer", map.gameObject).transform;
        map.collectorPointer = Make("CollectorPointer", map.gameObject).transform;

        // Placed at (20, 0, 20) with a collider for its trigger, tagged with
        // TagManager.parkingArea.
        GameObject parking = Make("ParkingArea", null, 20, 0, 20);
        parking.tag = TagManager.parkingArea;
        parking.AddComponent<Collider>();
        ParkingArea parkingArea = parking.AddComponent<ParkingArea>();
        parkingArea.parkingAreaCenter = Make("Center", parking).transform;
        // ParkingArea shows and hides its pointer through this map.
        parkingArea.map = map;

        // Placed at (-10, 0, 10) and tagged for Program's collector lookup.
        GameObject collector = Make("Collector", null, -10, 0, 10);
        collector.tag = "CrateCollector";
        collector.AddComponent<Collider>();

        GameManager game = Make("GameManager", null).AddComponent<GameManager>();
        // Target times per level: 120 s, 60 s, 90 s and 120 s for levels 0 to 3.
        game.targetTimes = new[] { 120, 60, 90, 120 };
        // Indexed by mode in enum order: baby opens with level 0, fun with 1, kids with 3.
        game.modeUnlockLevels = new[] { 0, 1, 3 };
        // Used when a mode has no saved protection count.
        game.startProtections = 1;
        game.selectedMode = GameManager.GameModes.fun;
        // Levels 0 to 3, matching the four target times and the four level buttons.
        game.gameLevels = Enumerable.Range(0, 4).Select(level => Level(level, vehicleType)).ToArray();
    }

    static GameObject Level(int number, VehicleManager.VehicleTypes vehicleType)
    {
        // Built inactive; GameManager.StartGame activates only the current level.
        GameObject level = Make("Level" + number, null);
        level.SetActive(false);
        Make(TagManager.spawnArea, level).tag = TagManager.spawnArea;
        // Level 0 gets two crates and the others three, at x = 5, 10 and 15 and z = 10.
        for (int i = 1; i <= (number == 0 ? 2 : 3); i++)
        {
            GameObject crate = Make("Crate" + i, level, 5 * i, 0, 10);
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<Collider>();
            PaletaBehaviour paleta = crate.AddComponent<PaletaBehaviour>();
            paleta.crateRenderer = crate.AddComponent<MeshRenderer>();
            paleta.startColor = new Color(1, 1, 1, 0.8f);
            paleta.endColor = new Color(1, 1, 1, 0.1f);
            paleta.crateRenderer.material.SetColor("_TintColor", paleta.startColor);
            paleta.centerOfMass = Make("CenterOfMass", crate, 0, 0.2f, 0).transform;
            paleta.pointerParticle = Make("Pointer", crate, 0, 2, 0);
        }
        GameObject obstacle = Make("Obstacle", level, 0, 0, 30);
        // Put on the "Obstacle" layer, which BaseVehicle checks on collision.
        obstacle.layer = LayerMask.NameToLayer("Obstacle");
        obstacle.AddComponent<Collider>();
        // Plane levels get 30 s of fuel plus 10 per level (level 2 gets 50) and parking type 1,
        // choppers get type 2, and car and boat levels get no setup.
        if (vehicleType == VehicleManager.VehicleTypes.planes)
        {
            PlaneLevelSetup setup = level.AddComponent<PlaneLevelSetup>();
            setup.fuelTime = 30 + 10 * number;
            setup.planeStarThrotle = 0.5f;
            setup.parkingAreaType = 1;
        }
        if (vehicleType == VehicleManager.VehicleTypes.choppers)
        {
            level.AddComponent<ChopperLevelSetup>().parkingAreaType = 2;
        }
        return level;
    }

    static GameObject Vehicle(VehicleManager.VehicleTypes vehicleType, GameObject prefabs)
    {
        // Named after its type, with the shared Rigidbody, AudioSource and Collider, and a Front
        // marker 2 units ahead.
        GameObject vehicle = Make(vehicleType.ToString(), prefabs);
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<AudioSource>();
        vehicle.AddComponent<Collider>();
        Make("Front", vehicle, 0, 0, 2);
        switch (vehicleType)
        {
            case VehicleManager.VehicleTypes.cars:
                // Forks sit 1.5 ahead on layer 24, tagged Lifter, and rise between heights 0.2 and
                // 2. CarControl links to them, which is the path Program's forks property follows.
                GameObject forks = Make("Forks", vehicle, 0, 0, 1.5f);
                forks.layer = 24;
                forks.tag = "Lifter";
                forks.AddComponent<Collider>();
                Lifter lifter = forks.AddComponent<Lifter>();
                lifter.minHeight = 0.2f;
                lifter.maxHeight = 2;
                vehicle.AddComponent<CarControl>().lifter = lifter;
                CarCameras cameras = vehicle.AddComponent<CarCameras>();
                cameras.viewDistance = 8;
                cameras.viewHeight = 4;
                break;
            case VehicleManager.VehicleTypes.planes:
                vehicle.AddComponent<PlaneControl>();
                vehicle.AddComponent<PlaneCamera>();
                break;
            case VehicleManager.VehicleTypes.boats:
                vehicle.AddComponent<BaseVehicle>();
                vehicle.AddComponent<BoatCamera>().distance = 14;
                break;
            // Choppers, and any type not listed above, get a plain BaseVehicle with the chopper
            // camera values.
            default:
                vehicle.AddComponent<BaseVehicle>();
                vehicle.AddComponent<ChopperCamera>().height = 9;
                break;
        }
        return vehicle;
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the root; otherwise Holder may redirect it into
        // Content.
        go.transform.parent = parent == null ? null : Holder(parent).transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A panel slides its "Content" child in; what is made under the panel sits there.
    static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent);
        panel.AddComponent<PanelAnimation>();
        Make("Content", panel);
        return panel;
    }

    static GameObject Holder(GameObject parent)
    {
        // Looks only for a direct child named Content; an object without one is used as it is.
        Transform content = parent.transform.Find("Content");
        return content == null ? parent : content.gameObject;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<UISprite>();
    }
}
