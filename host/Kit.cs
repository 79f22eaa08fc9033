/*
 * Provides the small factory helpers every scene builder calls. Obj creates and parents an object,
 * At positions it locally, and Label, Picture and Btn add one UI component on top of Obj. Show and
 * Hide turn an object into a button call, and Mat and Renderer build coloured materials and attach
 * them in order. Car assembles a whole car from those pieces. The only state kept is the fixed
 * colour table, so a helper's one requirement is that the parent already exists.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the scene builders share: making objects as the editor would, and the cars of both car
/// scenes.
/// </summary>
public static class Kit
{
    /// <summary>
    /// The screen the UI is laid out on, centred on the canvas: a panel slid beyond it is off the
    /// screen, and its buttons cannot be tapped.
    /// </summary>
    public static readonly Vector2 ScreenSize = new Vector2(1920, 1080);

    /// <summary>
    /// Parents first, with worldPositionStays false, so the new object's local values stay at
    /// origin, no rotation and unit scale under the parent. An object made active under an inactive
    /// parent still stays hidden until the parent is shown.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform, false);
        }
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Coordinates are local to the parent, or world ones when the parent is null. For example, x 5
    /// under a parent at x 50 lands at world x 55 when the parent has no rotation or scale.
    /// </summary>
    public static GameObject At(string name, GameObject parent, float x, float y, float z)
    {
        GameObject gameObject = Obj(name, parent);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Passing active false gives a hidden label, as the HUD timer and the readouts use.
    /// </summary>
    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A picture is always created active; there is no flag for this one.
    /// </summary>
    public static Image Picture(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// A button whose click runs each of the calls, in order, as the inspector lists them.
    /// </summary>
    public static GameObject Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        // Returns the GameObject rather than the Button, so callers can chain Hidden or
        // GetComponent. With no calls, the button gets an empty onClick.
        GameObject gameObject = Obj(name, parent);
        Button button = gameObject.AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            // Listeners are added in array order, which is the order they run on click.
            button.onClick.AddListener(call);
        }
        return gameObject;
    }

    /// <summary>
    /// Returns the same object so it can wrap a Btn call inline. By then the listeners are already
    /// attached.
    /// </summary>
    public static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    public static UnityAction Show(GameObject gameObject)
    {
        // The closure captures the object, so the returned call acts on it whenever a button
        // fires, long after the builder has returned.
        return () => gameObject.SetActive(true);
    }

    public static UnityAction Hide(GameObject gameObject)
    {
        // Mirrors Show, returning a call that deactivates the captured object.
        return () => gameObject.SetActive(false);
    }

    public static Material Mat(string name, Color color, Texture main = null)
    {
        // Each call makes a new material, even for a name used before, so two objects never share
        // one through Mat.
        Material material = new Material(name) { color = color };
        // main may be null, as it is for glass, wheels, caliper, vinyl and every material outside
        // Car.
        material.SetTexture("_MainTex", main);
        material.SetFloat("_Metallic", 0);
        return material;
    }

    public static MeshRenderer Renderer(GameObject gameObject, params Material[] materials)
    {
        // Materials are attached in the order given; Car relies on that order to fix the slot of
        // each body part.
        MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = materials;
        return renderer;
    }

    /// <summary>
    /// Ten body colours, one per car index from 0 to 9. Car indexes this array directly, so an
    /// index outside 0–9 throws.
    /// </summary>
    static readonly Color[] BodyColors =
    {
        new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.8f), new Color(0.1f, 0.6f, 0.2f), new Color(0.9f, 0.8f, 0.1f),
        new Color(0.9f, 0.5f, 0.1f), new Color(0.5f, 0.1f, 0.6f), new Color(0.9f, 0.9f, 0.9f), new Color(0.2f, 0.2f, 0.2f),
        new Color(0.1f, 0.7f, 0.7f), new Color(0.9f, 0.4f, 0.6f)
    };

    /// <summary>
    /// A car as both car scenes hold it: VinylWork and WheelsWork on the root; the controller with
    /// its four wheels on child 0 (or on the root, when controllerOnRoot); a body renderer with the car's
    /// parts in distinct colours; an inactive underglow.
    /// </summary>
    public static GameObject Car(string name, int index, GameObject parent, bool controllerOnRoot)
    {
        GameObject car = Obj(name, parent);
        // When controllerOnRoot is true, the controller and wheels go on the car root; otherwise
        // they go on a child named after the car plus Controller, which is the car's child 0.
        GameObject controllerObject = controllerOnRoot ? car : Obj(name + "Controller", car);
        RCC_CarControllerV3 controller = controllerObject.AddComponent<RCC_CarControllerV3>();
        WheelsWork wheelsWork = car.AddComponent<WheelsWork>();
        // The order FL, FR, RL, RR fixes wheels[0..3]. It is reused below for the controller's
        // four slots and for WheelsWork's FL, FR, BL, BR, so RL maps to BL and RR to BR.
        string[] wheelNames = { "FL", "FR", "RL", "RR" };
        RCC_WheelCollider[] wheels = new RCC_WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject wheel = Obj(name + "Wheel" + wheelNames[i], controllerObject);
            wheels[i] = wheel.AddComponent<RCC_WheelCollider>();
            wheels[i].wheelCollider = wheel.AddComponent<WheelCollider>();
            // Each wheel gets its own new mesh named after the car.
            wheel.AddComponent<MeshFilter>().mesh = new Mesh(name + "_Wheel");
        }
        controller.FrontLeftWheelCollider = wheels[0];
        controller.FrontRightWheelCollider = wheels[1];
        controller.RearLeftWheelCollider = wheels[2];
        controller.RearRightWheelCollider = wheels[3];
        wheelsWork.FL = wheels[0].GetComponent<MeshFilter>();
        wheelsWork.FR = wheels[1].GetComponent<MeshFilter>();
        wheelsWork.BL = wheels[2].GetComponent<MeshFilter>();
        wheelsWork.BR = wheels[3].GetComponent<MeshFilter>();
        wheelsWork.MainTexture = new Texture(name + "_Main");
        // Eight metal textures, named Metal0 to Metal7.
        wheelsWork.MetalTextures = new Texture[8];
        for (int i = 0; i < 8; i++)
        {
            wheelsWork.MetalTextures[i] = new Texture("Metal" + i);
        }
        // Four wheel sets, each holding a single variation with one rim mesh, a texture and a
        // normal map.
        wheelsWork.wheels = new WheelSet[4];
        for (int i = 0; i < 4; i++)
        {
            wheelsWork.wheels[i] = new WheelSet
            {
                Wheelvariations = new[] { new WheelVariation { WheelSizes = new[] { new Mesh("Rim0") }, wheelTex = new Texture("Rim0"), NormalMaps = new Texture("Rim0_Normal") } }
            };
        }

        VinylWork vinylWork = car.AddComponent<VinylWork>();
        // Three vinyl groups of eight textures each, built by Textures.
        vinylWork.CarVinyls = new Vinyls { Simple = Textures("Simple"), Colorful = Textures("Colorful"), Camaflog = Textures("Camo") };
        // The body's material slots are 0 body, 1 hood, 2 roof, 3 glass, 4 wheels, 5 caliper and 6
        // vinyl, which starts as Color.clear. Only body, hood and roof carry the main texture.
        Renderer(Obj(name + "Body", car),
            Mat(name + "_Body", BodyColors[index], wheelsWork.MainTexture),
            Mat(name + "_Hood", Shade(BodyColors[index], 0.9f), wheelsWork.MainTexture),
            Mat(name + "_Roof", Shade(BodyColors[index], 0.8f), wheelsWork.MainTexture),
            Mat(name + "_Glass", new Color(0.1f, 0.1f, 0.15f, 0.6f)),
            Mat(name + "_Wheels", new Color(0.7f, 0.7f, 0.7f)),
            Mat(name + "_Caliper", new Color(0.9f, 0.2f, 0.0f)),
            Mat(name + "_vinyl", Color.clear));
        // The underglow is an inactive child with its own coloured renderer; it is stored in
        // vinylWork.LED.
        vinylWork.LED = Obj(name + "LED", car, false);
        Renderer(vinylWork.LED, Mat(name + "_Shadow", new Color(0, 0.5f, 1f)));
        return car;
    }

    static Color Shade(Color color, float amount)
    {
        // Scales red, green and blue only, and the three-argument Color sets alpha to 1. Red (0.8,
        // 0.1, 0.1) at 0.9 gives (0.72, 0.09, 0.09) for the hood, and at 0.8 gives (0.64, 0.08,
        // 0.08) for the roof.
        return new Color(color.r * amount, color.g * amount, color.b * amount);
    }

    static Texture[] Textures(string style)
    {
        // Always eight; "Simple" yields Simple0 to Simple7.
        Texture[] textures = new Texture[8];
        for (int i = 0; i < 8; i++)
        {
            textures[i] = new Texture(style + i);
        }
        return textures;
    }
}
