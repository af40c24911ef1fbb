/*
 * Creates GameObjects, optionally parented and optionally with a RectTransform, and adds a
 * component; the UI, text, image, renderer and widget helpers all build on Obj and Ui. Sprites are
 * made from a name and a size. Buttons and toggles are wired with persistent listeners to a method
 * given as a string, and Prefab registers a component's object with EngineHost and returns the
 * component, so calls can nest.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Small helpers for what a scene file holds: an object with a component, a text, an image, a
    /// button wired to its handler.
    /// </summary>
    public static class Make
    {
        public static GameObject Obj(string name, Transform parent = null, bool ui = false)
        {
            // A UI object gets its RectTransform at creation.
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // With worldPositionStays false, positions set later are local to the parent.
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static GameObject At(string name, Transform parent, float x, float y)
        {
            GameObject go = Obj(name, parent);
            // The z coordinate is always 0.
            go.transform.localPosition = new Vector3(x, y);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

        public static T Ui<T>(string name, Transform parent = null, float width = 100, float height = 100) where T : Component
        {
            GameObject go = Obj(name, parent, true);
            ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
            // Obj already added the RectTransform, so Rect fetches it instead of adding a second
            // one; any other type is added.
            return typeof(T) == typeof(RectTransform) ? go.GetComponent<T>() : go.AddComponent<T>();
        }

        public static RectTransform Rect(string name, Transform parent, float width = 100, float height = 100) => Ui<RectTransform>(name, parent, width, height);

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text label = Ui<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static TextMeshProUGUI Tmp(string name, Transform parent) => Ui<TextMeshProUGUI>(name, parent);

        public static Image Image(string name, Transform parent, string sprite = null, float width = 100, float height = 100)
        {
            Image image = Ui<Image>(name, parent, width, height);
            // With no sprite name the image keeps no sprite, which Show prints as "-".
            if (sprite != null) image.sprite = Sprite(sprite);
            return image;
        }

        /// <summary>
        /// The size defaults to 1 x 1 world units.
        /// </summary>
        public static Sprite Sprite(string name, float width = 1, float height = 1) => new Sprite(name, new Vector2(width, height));

        public static SpriteRenderer Renderer(string name, Transform parent, string sprite, float width = 1, float height = 1)
        {
            SpriteRenderer renderer = Add<SpriteRenderer>(name, parent);
            renderer.sprite = Sprite(sprite, width, height);
            return renderer;
        }

        /// <summary>
        /// A button calling target.method on click, as a scene wires it, with its click sound; a
        /// back, cancel or close button also gets a BackButton.
        /// </summary>
        public static Button Button(string name, Transform parent, Object target, string method, bool isBack = false)
        {
            Button button = Clickable(Obj(name, parent, true), target, method);
            if (isBack) button.gameObject.AddComponent<BackButton>();
            return button;
        }

        /// <summary>
        /// Makes an object a button calling target.method on click, with its click sound.
        /// </summary>
        public static Button Clickable(GameObject go, Object target, string method)
        {
            Button button = go.AddComponent<Button>();
            // The handler is named by string, so a renamed method must be renamed here too; nameof
            // at call sites ties the two together.
            button.onClick.AddPersistentListener(target, method);
            // Every button made here plays the BOUNCE sound.
            go.AddComponent<ButtonSound>().type = SoundType.BOUNCE;
            return button;
        }

        /// <summary>
        /// A toggle calling target.method(toggle) when its value changes.
        /// </summary>
        public static Toggle Toggle(string name, Transform parent, Object target, string method, bool isOn = false)
        {
            Toggle toggle = Ui<Toggle>(name, parent);
            // The value is set before the listener is added; the listener then receives this
            // toggle as its argument.
            toggle.isOn = isOn;
            toggle.onValueChanged.AddPersistentListener(target, method, toggle);
            return toggle;
        }

        public static UIBall UIBall(string name, Transform parent)
        {
            UIBall ball = Ui<UIBall>(name, parent);
            // The two child images get no sprites here.
            ball.ballImage = Image("BallImage", ball.transform);
            ball.ballShadow = Image("BallShadow", ball.transform);
            return ball;
        }

        public static UIHoop UIHoop(string name, Transform parent)
        {
            UIHoop hoop = Ui<UIHoop>(name, parent);
            hoop.axle = Image("Axle", hoop.transform);
            hoop.basket = Image("Basket", hoop.transform);
            hoop.basketFrontNet = Image("FrontNet", hoop.transform);
            hoop.basketBackNet = Image("BackNet", hoop.transform);
            return hoop;
        }

        public static T Prefab<T>(T component) where T : Component
        {
            // The same component is returned, so a caller can write Make.Prefab(Make.Add<T>(...)).
            EngineHost.MakePrefab(component.gameObject);
            return component;
        }
    }
}
