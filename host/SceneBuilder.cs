// Builds the game's scene in code, as the Unity editor's scene file would hold it, for the host and the
// tests. Every component class of src/ stands on an object named after it ("Stats" included); the
// fields that the inspector shows are filled: UI parts, sprites and sounds made one per field and named
// after it, references pointing at the scene's own instances. Then the scene starts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
    // The parts that stand on each structure, obstacle or site rather than on one object of their own.
    static readonly Type[] placedParts = { typeof(StructureSelector), typeof(MessageNotification), typeof(GrassCollider2D),
        typeof(GrassSelector), typeof(RemovableSelector), typeof(ConstructionSelector) };

    /// <summary>Finds an object by name, active or not.</summary>
    public static GameObject Get(string name)
    {
        foreach (GameObject go in Engine.objects)
            if (go.name == name)
                return go;
        return null;
    }

    public static T Get<T>(string name)
    {
        return Get(name).GetComponent<T>();
    }

    public static void Build()
    {
        Engine.Reset();
        foreach (Type type in typeof(Stats).Assembly.GetTypes())
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(null, null);
        PELDERIXInAppPurchases.instance = null;

        foreach (Type type in typeof(Stats).Assembly.GetTypes())
            if (type.IsSubclassOf(typeof(MonoBehaviour)) && Array.IndexOf(placedParts, type) < 0)
                new GameObject(type.Name).AddComponent(type);
        new GameObject("GroupEffects");
        GameObject groupRemovables = new GameObject("GroupRemovables");

        StructureSelector newHut = Structure("NewHut", "Hut", 4, new Vector3(800, 1400, 0), 100, 20);
        Get<ResourceGenerator>("ResourceGenerator").notifications = new[] {
            Structure("TownHall", "TownHall", 0, new Vector3(1000, 1000, 0), 500, 100).messageNotification,
            Structure("Hut", "Hut", 1, new Vector3(600, 900, 0), 100, 20).messageNotification,
            Structure("Mine", "Mine", 2, new Vector3(1400, 700, 0), 200, 50).messageNotification,
            Structure("MetalStorage", "MetalStorage", 3, new Vector3(1300, 1300, 0), 1000, 0).messageNotification,
            newHut.messageNotification };
        newHut.gameObject.SetActive(false);
        new GameObject("ConstructionSite").AddComponent<ConstructionSelector>().structure = newHut.gameObject;

        PlaceRemovables removables = Get<PlaceRemovables>("PlaceRemovables");
        removables.RemovablesPf = new[] { Prefab<RemovableSelector>("Tree"), Prefab<RemovableSelector>("Rock") };
        removables.GrassRemovablePf = new[] { Prefab<GrassSelector>("TreeGrass"), Prefab<GrassSelector>("RockGrass") };
        removables.GrassTypes = new[] { 0, 1 };
        removables.pos_i = new int[2];
        removables.pos_j = new int[2];
        removables.removeablesTransforms = new List<Transform> { At("TreeMarker", 250, 150), At("RockMarker", 520, 330) };
        removables.GroupRemovables = groupRemovables;

        TutorialScript tutorial = Get<TutorialScript>("TutorialScript");
        tutorial.isTutorialOn = true;
        tutorial.TutorialData = new List<TutorialData> {
            Step("Welcome, chief! This land is yours."),
            Step("Finish the builder now, then tap the town hall.",
                new ButtonsToBeClicked { RequiredButton = Hidden("FinishNowButton"), HandPosition = At("FinishNowHand", 300, 100) },
                new ButtonsToBeClicked { RequiredButton = Hidden("TownHallButton"), HandPosition = At("TownHallHand", 1000, 1000) }),
            Step("Well done! Your town is ready.") };
        tutorial.structureSelectorofTownHall = Get<StructureSelector>("TownHall");

        typeof(UI_Handler).GetField("Pages", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(Get<UI_Handler>("UI_Handler"), new[] { new GameObject("Page0"), Hidden("Page1"), Hidden("Page2") });
        UnlockBuildingsUI unlocks = Get<UnlockBuildingsUI>("UnlockBuildingsUI");
        unlocks.Locks = new[] { new GameObject("LockLevel2"), new GameObject("LockLevel3"), new GameObject("LockLevel5") };
        unlocks.UnlockLevels = new[] { 2, 3, 5 };

        ShopAnimationController shop = Get<ShopAnimationController>("ShopAnimationController");
        shop.shopShowPlace = At("shopShowPlace", 0, 0);
        shop.shopHidePlace = At("shopHidePlace", 0, -1000);
        shop.shopRef = Hidden("shopRef");
        shop.shopRef.transform.position = shop.shopHidePlace.position;

        PELDERIXInAppPurchases purchases = new GameObject("PELDERIXInAppPurchases").AddComponent<PELDERIXInAppPurchases>();
        foreach (string sku in new[] { "100", "250", "600", "1500", "5000", "8000" })
            purchases.SKUS.Add(new PELDERIXInAppPurchases.SKU {
                ID = "com.example.age.of.kingdom.offline.empire." + sku + ".diamonds", productType = PELDERIXInAppPurchases.product.single });

        Get("Star").AddComponent<tk2dSprite>();
        Get<Star>("Star").die = true;
        GameObject grave = Get("Grave");
        Child("GraveStone", grave);
        Child("GraveBoard", grave).transform.position = new Vector3(0, 200, 0);
        Child("GravePivot", grave);
        Get("SetLayer").AddComponent<ParticleSystem>();
        Get("SetLayer").AddComponent<Renderer>();
        ArrowAnimation arrow = Get<ArrowAnimation>("ArrowAnimation");
        arrow.startPosistion = At("ArrowStart", 0, 0);
        arrow.endPosistion = At("ArrowEnd", 0, 100);
        Get("TownHallPopup").SetActive(false);

        foreach (GameObject go in Engine.objects.ToArray())
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                Fill(mb);
        Get<LoadingBar>("LoadingBar").loading_Bar.fillAmount = 0f;
        Get("Camera").AddComponent<tk2dCamera>();
        foreach (string shown in new[] { "Camera", "Character", "GamePlayUI" })
            Get(shown).SetActive(true);
        Engine.Start();
    }

    /// <summary>
    /// Fills each empty field that the inspector shows: a game component with the scene's instance,
    /// any other part with a new one named after the field. A GameObject made here starts hidden.
    /// </summary>
    static void Fill(MonoBehaviour mb)
    {
        foreach (FieldInfo f in Engine.Fields(mb.GetType()))
        {
            Type type = f.FieldType;
            if (f.GetValue(mb) != null || f.IsDefined(typeof(HideInInspector)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))))
                continue;
            if (type.Assembly == typeof(Stats).Assembly && type.IsSubclassOf(typeof(MonoBehaviour)))
                f.SetValue(mb, First(type));
            else if (type == typeof(GameObject))
                f.SetValue(mb, Hidden(f.Name));
            else if (type == typeof(Transform))
                f.SetValue(mb, new GameObject(f.Name).transform);
            else if (type == typeof(Sprite) || type == typeof(AudioClip))
                f.SetValue(mb, Named(type, f.Name));
            else if (type == typeof(Sprite[]))
            {
                Sprite[] sprites = new Sprite[12];
                for (int i = 0; i < sprites.Length; i++)
                    sprites[i] = (Sprite)Named(typeof(Sprite), f.Name + i);
                f.SetValue(mb, sprites);
            }
            else if (type.IsSubclassOf(typeof(Component)))
                f.SetValue(mb, new GameObject(f.Name).AddComponent(type));
        }
    }

    static Component First(Type type)
    {
        foreach (GameObject go in Engine.objects)
            foreach (Component c in go.GetComponents<Component>())
                if (type.IsInstanceOfType(c))
                    return c;
        return null;
    }

    static UnityEngine.Object Named(Type type, string name)
    {
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static Transform At(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go.transform;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.position = parent.transform.position;
        go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Prefab<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<T>();
        Engine.Remove(go);
        return go;
    }

    static TutorialData Step(string message, params ButtonsToBeClicked[] buttons)
    {
        return new TutorialData { MessageLine = message, ButtonsToBeClicked = new List<ButtonsToBeClicked>(buttons) };
    }

    /// <summary>
    /// A structure with its notification, one graphic per level and its grass two levels below it,
    /// on the Grass layer, its tiles green.
    /// </summary>
    static StructureSelector Structure(string name, string type, int index, Vector3 position, int capacity, int perHour)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        StructureSelector selector = go.AddComponent<StructureSelector>();
        selector.structureType = type;
        selector.structureIndex = index;
        selector.productionListIndex = index;
        selector.messageNotification = go.AddComponent<MessageNotification>();
        selector.messageNotification.StorageCapacity = capacity;
        selector.messageNotification.ProductionPerHour = perHour;
        selector.levelGraphics = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            selector.levelGraphics[i] = Child(name + "Level" + (i + 1), go);
            selector.levelGraphics[i].SetActive(i == 0);
        }
        GameObject grass = Child(name + "Grass", Child(name + "Base", go));
        grass.layer = LayerMask.NameToLayer("Grass");
        GrassCollider2D collider = grass.AddComponent<GrassCollider2D>();
        collider.singleTiles = new[] { grass.AddComponent<tk2dSprite>() };
        collider.tiledTiles = new[] { grass.AddComponent<tk2dTiledSprite>() };
        collider.singleTiles[0].color = collider.tiledTiles[0].color = new Color(0, 1, 0, 1);
        return selector;
    }
}
