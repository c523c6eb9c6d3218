// Stand-in for Unity's EventSystem, input module and screen (engine not available here); stand-in only, no Unity
// counterpart by this name. The user's verbs, for player/ (typed lines) and the tests (calls):
//   click NAME            a Button's onClick, a Toggle's flip, or the pointer handlers from NAME up its parents
//   tap NAME X Y          pointer down/up/click at screen point X,Y with NAME as the object hit
//   drag NAME DX DY [right]  pointer down, begin drag, drag, end drag, pointer up, moving by DX,DY
//   type NAME TEXT        an InputField's or TMP_InputField's text, then end of edit
//   pick NAME INDEX       a Dropdown's option
//   slide NAME VALUE      a Slider's value
//   wait SECONDS          frames until that much game time has passed
//   show [NAME]           the active objects under NAME (or all), one a line, with what they show
//   quit                  Application.Quit()
// NAME is the first active GameObject of that name, depth-first over Engine.Roots. Each verb that acts is followed
// by exactly one Engine.Frame() (wait runs its own frames); a verb refused before it acts runs no frame. An exception
// thrown by a game handler inside an event is logged with Debug.LogException and the verb goes on, as Unity's
// EventSystem does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class UserInput
    {
        #region Verbs

        /// <summary>
        /// Clicks NAME: an enabled Button's onClick (nothing when not interactable), else an enabled Toggle's flip
        /// (nothing when not interactable), else a left press and release at (0,0) sent to the pointer handlers found
        /// from NAME up its parents. Throws when NAME is not active or nothing there takes a click.
        /// </summary>
        public static void Click(string name)
        {
            GameObject target = FindActive(name);
            Button button = GetEnabled<Button>(target);
            Toggle toggle = GetEnabled<Toggle>(target);
            if (button != null)
            {
                if (button.interactable)
                    Engine.SafeCall(() => button.onClick.Invoke());
            }
            else if (toggle != null)
            {
                if (toggle.interactable)
                    Engine.SafeCall(() => toggle.isOn = !toggle.isOn);
            }
            else
            {
                RequirePointerHandler(target, "click");
                Press(target, new Vector2(0f, 0f));
            }
            Engine.Frame();
        }

        /// <summary>
        /// Taps NAME at screen point (x, y): a left press and release with NAME as the object hit, sent to the pointer
        /// handlers found from NAME up its parents (OnPointerDown, OnPointerUp, OnPointerClick). Buttons and Toggles
        /// are not pointer handlers here; use Click for them.
        /// </summary>
        public static void Tap(string name, float x, float y)
        {
            GameObject target = FindActive(name);
            RequirePointerHandler(target, "tap");
            Press(target, new Vector2(x, y));
            Engine.Frame();
        }

        /// <summary>
        /// Drags on NAME by (dx, dy) with the left (or right) mouse button held through the frame: OnPointerDown at
        /// (0,0), then OnBeginDrag, OnDrag, OnEndDrag and OnPointerUp with position and delta (dx, dy) and dragging
        /// set, each on the first handler of its kind from NAME up its parents. No click follows a drag.
        /// </summary>
        public static void Drag(string name, float dx, float dy, bool right = false)
        {
            GameObject target = FindActive(name);
            if (FindHandlerObject<IPointerDownHandler>(target) == null && FindHandlerObject<IPointerUpHandler>(target) == null
                && FindHandlerObject<IBeginDragHandler>(target) == null && FindHandlerObject<IDragHandler>(target) == null
                && FindHandlerObject<IEndDragHandler>(target) == null)
            {
                throw new InvalidOperationException("nothing to drag on " + name);
            }

            int mouseButton = right ? 1 : 0;
            PointerEventData.InputButton button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
            Vector2 moved = new Vector2(dx, dy);
            PointerEventData data = NewPointerEvent(target, new Vector2(0f, 0f), button);

            Input.SetMouseButton(mouseButton, true);
            try
            {
                Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));

                // Handlers may relabel the button (MultiTouchScrollRect does); Unity's input module sets it afresh
                // on every frame of a drag, so each step starts from the real button again.
                data.position = moved;
                data.delta = moved;
                data.dragging = true;
                data.button = button;
                Send<IBeginDragHandler>(target, data, (h, d) => h.OnBeginDrag(d));
                data.button = button;
                Send<IDragHandler>(target, data, (h, d) => h.OnDrag(d));
                data.button = button;
                Send<IEndDragHandler>(target, data, (h, d) => h.OnEndDrag(d));
                data.button = button;
                Send<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
                Engine.Frame();
            }
            finally
            {
                Input.SetMouseButton(mouseButton, false);
            }
        }

        /// <summary>
        /// Types TEXT into NAME's InputField or TMP_InputField: the text is set (a TMP_InputField's onValueChanged fires
        /// if it changes), then an InputField's edit ends (onEndEdit). Throws when the InputField is read-only or the
        /// field is not interactable, since typing would not reach it.
        /// </summary>
        public static void Type(string name, string text)
        {
            GameObject target = FindActive(name);
            InputField field = GetEnabled<InputField>(target);
            TMP_InputField tmpField = GetEnabled<TMP_InputField>(target);
            if (field == null && tmpField == null)
                throw new InvalidOperationException(name + " has no input field");
            Selectable selectable = field != null ? (Selectable)field : tmpField;
            if (field != null && field.readOnly)
                throw new InvalidOperationException(name + " is read-only");
            if (!selectable.interactable)
                throw new InvalidOperationException(name + " is not interactable");

            string typed = text ?? "";
            if (field != null)
            {
                field.text = typed;
                Engine.SafeCall(() => field.onEndEdit.Invoke(field.text));
            }
            else
                Engine.SafeCall(() => tmpField.text = typed);
            Engine.Frame();
        }

        /// <summary>
        /// Picks option INDEX of NAME's Dropdown (onValueChanged fires if it changes); nothing happens when the
        /// dropdown is not interactable. Throws when there is no such option.
        /// </summary>
        public static void Pick(string name, int index)
        {
            GameObject target = FindActive(name);
            Dropdown dropdown = GetEnabled<Dropdown>(target);
            if (dropdown == null)
                throw new InvalidOperationException(name + " has no dropdown");
            if (index < 0 || index >= dropdown.options.Count)
                throw new InvalidOperationException(name + " has no option " + index.ToString(CultureInfo.InvariantCulture)
                    + " (it has " + dropdown.options.Count.ToString(CultureInfo.InvariantCulture) + ")");
            if (dropdown.interactable)
                Engine.SafeCall(() => dropdown.value = index);
            Engine.Frame();
        }

        /// <summary>
        /// Sets NAME's Slider to VALUE (clamped and rounded by the slider; onValueChanged fires if it changes);
        /// nothing happens when the slider is not interactable.
        /// </summary>
        public static void Slide(string name, float value)
        {
            GameObject target = FindActive(name);
            Slider slider = GetEnabled<Slider>(target);
            if (slider == null)
                throw new InvalidOperationException(name + " has no slider");
            if (float.IsNaN(value))
                throw new ArgumentException("not a number");
            if (slider.interactable)
                Engine.SafeCall(() => slider.value = value);
            Engine.Frame();
        }

        /// <summary>
        /// Runs frames until Time.time has advanced by at least SECONDS (at least one frame). Stops early once the
        /// game has asked to quit, as a player stops running frames then.
        /// </summary>
        public static void Wait(float seconds)
        {
            if (float.IsNaN(seconds) || float.IsInfinity(seconds))
                throw new ArgumentException("bad number of seconds");
            float start = Time.time;
            // A small tolerance so that sums of the fixed frame time that land a hair short still count.
            float target = seconds - 0.0001f;
            do
            {
                float before = Time.time;
                Engine.Frame();
                if (Time.time <= before || Engine.QuitRequested)
                    break;
            }
            while (Time.time - start < target);
        }

        /// <summary>
        /// The renderer's stand-in: the active objects under NAME (NAME first), or every active root with its
        /// subtree, one a line, indented two spaces per depth. Each line is the object's name followed by what it
        /// shows: "text" for a label or input field, [on]/[off] for a Toggle, =value for a Slider or Scrollbar,
        /// &lt;index:option&gt; for a Dropdown, #RRGGBBAA for an Image without a sprite or not white and [sprite name] for one with a named sprite, (disabled) for a
        /// control that does not react. Disabled labels and images are not drawn, so not shown. Runs no frame.
        /// </summary>
        public static string Show(string name = null)
        {
            List<string> lines = new List<string>();
            if (string.IsNullOrEmpty(name))
            {
                foreach (GameObject root in new List<GameObject>(Engine.Roots))
                {
                    if (root != null && root.activeInHierarchy)
                        AppendTree(root.transform, 0, lines);
                }
            }
            else
            {
                AppendTree(FindActive(name).transform, 0, lines);
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// Runs one typed line (see the file header) and returns the text to print: Show's output for `show`, ""
        /// otherwise, or "error: MESSAGE" when the line is wrong or the verb is refused. Blank lines and lines
        /// starting with # are ignored. Every line that runs a verb, `show` and `quit` included, is followed by one
        /// frame (`wait` by its own frames); a refused verb runs none. Numbers use the invariant culture.
        /// </summary>
        public static string Run(string line)
        {
            if (line == null)
                return "";
            string body = line.TrimEnd('\r', '\n').TrimStart();
            if (body.Trim().Length == 0 || body.StartsWith("#", StringComparison.Ordinal))
                return "";

            try
            {
                string verb = NextWord(body, 0, out int afterVerb);
                string rest = body.Substring(afterVerb);
                string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                switch (verb.ToLowerInvariant())
                {
                    case "click":
                        Expect(args.Length == 1, "click NAME");
                        Click(args[0]);
                        return "";
                    case "tap":
                        Expect(args.Length == 3, "tap NAME X Y");
                        Tap(args[0], ParseFloat(args[1]), ParseFloat(args[2]));
                        return "";
                    case "drag":
                        Expect((args.Length == 3 || (args.Length == 4 && args[3].ToLowerInvariant() == "right")),
                            "drag NAME DX DY [right]");
                        Drag(args[0], ParseFloat(args[1]), ParseFloat(args[2]), args.Length == 4);
                        return "";
                    case "type":
                        {
                            string fieldName = NextWord(rest, 0, out int afterName);
                            Expect(fieldName.Length > 0, "type NAME TEXT");
                            // TEXT is everything after the one space that follows NAME, spaces included.
                            string text = afterName < rest.Length ? rest.Substring(afterName + 1) : "";
                            Type(fieldName, text);
                            return "";
                        }
                    case "pick":
                        Expect(args.Length == 2, "pick NAME INDEX");
                        Pick(args[0], ParseInt(args[1]));
                        return "";
                    case "slide":
                        Expect(args.Length == 2, "slide NAME VALUE");
                        Slide(args[0], ParseFloat(args[1]));
                        return "";
                    case "wait":
                        Expect(args.Length == 1, "wait SECONDS");
                        Wait(ParseFloat(args[0]));
                        return "";
                    case "show":
                        {
                            Expect(args.Length <= 1, "show [NAME]");
                            string shown = Show(args.Length == 1 ? args[0] : null);
                            Engine.Frame();
                            return shown;
                        }
                    case "quit":
                        Expect(args.Length == 0, "quit");
                        Application.Quit();
                        Engine.Frame();
                        return "";
                    default:
                        throw new InvalidOperationException("unknown command " + verb
                            + " (click, tap, drag, type, pick, slide, wait, show, quit)");
                }
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }

        #endregion

        #region Finding objects and handlers

        private static GameObject FindActive(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                foreach (GameObject root in new List<GameObject>(Engine.Roots))
                {
                    if (root == null || !root.activeInHierarchy)
                        continue;
                    GameObject found = FindIn(root.transform, name);
                    if (found != null)
                        return found;
                }
            }
            throw new InvalidOperationException("no active object " + name);
        }

        // Depth-first, parent before children; only called on active objects, so an inactive child cuts its subtree.
        private static GameObject FindIn(Transform transform, string name)
        {
            if (transform.gameObject.name == name)
                return transform.gameObject;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                    continue;
                GameObject found = FindIn(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static T GetEnabled<T>(GameObject gameObject) where T : Behaviour
        {
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                if (component is T behaviour && behaviour.enabled)
                    return behaviour;
            }
            return null;
        }

        // The enabled components of one object that implement T (Unity sends an event to all of them).
        private static List<T> HandlersOn<T>(GameObject gameObject) where T : class
        {
            List<T> handlers = new List<T>();
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                if (component is T handler && (!(component is Behaviour behaviour) || behaviour.enabled))
                    handlers.Add(handler);
            }
            return handlers;
        }

        // The first object from gameObject up its parents that has a T handler, or null.
        private static GameObject FindHandlerObject<T>(GameObject gameObject) where T : class
        {
            for (Transform transform = gameObject.transform; transform != null; transform = transform.parent)
            {
                if (HandlersOn<T>(transform.gameObject).Count > 0)
                    return transform.gameObject;
            }
            return null;
        }

        private static void RequirePointerHandler(GameObject target, string verb)
        {
            if (FindHandlerObject<IPointerDownHandler>(target) == null && FindHandlerObject<IPointerUpHandler>(target) == null
                && FindHandlerObject<IPointerClickHandler>(target) == null)
            {
                throw new InvalidOperationException("nothing to " + verb + " on " + target.name);
            }
        }

        #endregion

        #region Sending events

        private static PointerEventData NewPointerEvent(GameObject target, Vector2 position, PointerEventData.InputButton button)
        {
            PointerEventData data = new PointerEventData();
            data.button = button;
            data.clickCount = 1;
            data.position = position;
            data.pressPosition = position;
            data.delta = new Vector2(0f, 0f);
            data.dragging = false;
            RaycastResult hit = new RaycastResult();
            hit.gameObject = target;
            data.pointerCurrentRaycast = hit;
            return data;
        }

        // A left press and release at position: pointer down, up and click, each on the first handler up the parents.
        private static void Press(GameObject target, Vector2 position)
        {
            PointerEventData data = NewPointerEvent(target, position, PointerEventData.InputButton.Left);
            Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
            Send<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
            Send<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
        }

        private static void Send<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            GameObject receiver = FindHandlerObject<T>(target);
            if (receiver == null)
                return;
            foreach (T handler in HandlersOn<T>(receiver))
                Engine.SafeCall(() => call(handler, data));
        }

        #endregion

        #region Showing

        private static void AppendTree(Transform transform, int depth, List<string> lines)
        {
            lines.Add(new string(' ', depth * 2) + Describe(transform.gameObject));
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.gameObject.activeSelf)
                    AppendTree(child, depth + 1, lines);
            }
        }

        private static string Describe(GameObject gameObject)
        {
            StringBuilder line = new StringBuilder(gameObject.name);
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                string shown = DescribeComponent(component);
                if (!string.IsNullOrEmpty(shown))
                    line.Append(' ').Append(shown);
            }
            return line.ToString();
        }

        private static string DescribeComponent(Component component)
        {
            if (component is Selectable selectable)
            {
                string state = selectable.interactable && selectable.enabled ? "" : " (disabled)";
                if (component is InputField field)
                    return Quote(field.text) + state;
                if (component is TMP_InputField tmpField)
                    return Quote(tmpField.text) + state;
                if (component is Toggle toggle)
                    return (toggle.isOn ? "[on]" : "[off]") + state;
                if (component is Slider slider)
                    return "=" + FormatNumber(slider.value) + state;
                if (component is Scrollbar scrollbar)
                    return "=" + FormatNumber(scrollbar.value) + state;
                if (component is Dropdown dropdown)
                {
                    int index = dropdown.value;
                    string option = index >= 0 && index < dropdown.options.Count ? dropdown.options[index].text : "";
                    return "<" + index.ToString(CultureInfo.InvariantCulture) + ":" + option + ">" + state;
                }
                return state.TrimStart();
            }
            if (component is Graphic graphic && !graphic.enabled)
                return "";
            if (component is Text text)
                return Quote(text.text);
            if (component is TMP_Text tmpText)
                return Quote(tmpText.text);
            if (component is Image image)
            {
                Color color = image.color;
                bool white = color.r == 1f && color.g == 1f && color.b == 1f && color.a == 1f;
                string sprite = image.sprite == null || string.IsNullOrEmpty(image.sprite.name) ? "" : "[" + image.sprite.name + "]";
                if (image.sprite == null || !white)
                    return "#" + Hex(color.r) + Hex(color.g) + Hex(color.b) + Hex(color.a) + sprite;
                return sprite;
            }
            return "";
        }

        private static string Quote(string text)
        {
            string escaped = (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
            return "\"" + escaped + "\"";
        }

        private static string Hex(float channel)
        {
            float clamped = channel < 0f ? 0f : (channel > 1f ? 1f : channel);
            return ((int)Math.Round(clamped * 255f)).ToString("X2", CultureInfo.InvariantCulture);
        }

        private static string FormatNumber(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Parsing

        // The word starting at or after from (leading spaces skipped); end is the index just past it.
        private static string NextWord(string text, int from, out int end)
        {
            int start = from;
            while (start < text.Length && char.IsWhiteSpace(text[start]))
                start++;
            end = start;
            while (end < text.Length && !char.IsWhiteSpace(text[end]))
                end++;
            return text.Substring(start, end - start);
        }

        private static void Expect(bool ok, string usage)
        {
            if (!ok)
                throw new ArgumentException("usage: " + usage);
        }

        private static float ParseFloat(string word)
        {
            if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                throw new ArgumentException("not a number: " + word);
            return value;
        }

        private static int ParseInt(string word)
        {
            if (!int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                throw new ArgumentException("not a whole number: " + word);
            return value;
        }

        #endregion
    }
}
