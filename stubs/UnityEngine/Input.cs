// Stand-in for Unity's Input: keys, mouse buttons, named buttons and axes are set by the host (Host.SetKey...);
// GetKeyDown/GetKeyUp (and the button/mouse ones) are true during the frame that follows the change only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Percent = 37,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        F13 = 294,
        F14 = 295,
        F15 = 296,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        RightCommand = 309,
        LeftCommand = 310,
        LeftWindows = 311,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>();
        static readonly HashSet<string> s_buttons = new HashSet<string>(), s_buttonsDown = new HashSet<string>(), s_buttonsUp = new HashSet<string>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        internal static Vector3 s_mousePosition;

        internal static void ResetState()
        {
            s_keys.Clear(); s_keysDown.Clear(); s_keysUp.Clear();
            s_buttons.Clear(); s_buttonsDown.Clear(); s_buttonsUp.Clear();
            s_axes.Clear();
            s_mousePosition = Vector3.zero;
        }

        internal static void EndFrame()
        {
            s_keysDown.Clear(); s_keysUp.Clear();
            s_buttonsDown.Clear(); s_buttonsUp.Clear();
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down) { if (s_keys.Add(key)) s_keysDown.Add(key); }
            else if (s_keys.Remove(key)) s_keysUp.Add(key);
        }

        internal static void SetButton(string name, bool down)
        {
            if (down) { if (s_buttons.Add(name)) s_buttonsDown.Add(name); }
            else if (s_buttons.Remove(name)) s_buttonsUp.Add(name);
        }

        internal static void SetAxis(string name, float value) { s_axes[name] = value; }

        internal static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);

        public static bool GetKey(KeyCode key) => s_keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_keysUp.Contains(key);
        public static bool GetKey(string name) => s_keys.Contains(KeyFromName(name));
        public static bool GetKeyDown(string name) => s_keysDown.Contains(KeyFromName(name));
        public static bool GetKeyUp(string name) => s_keysUp.Contains(KeyFromName(name));

        /// <summary>
        /// A button name that was never set reads false here and in the Down and Up forms below,
        /// whereas Unity throws an ArgumentException for a button name not set up in its input
        /// settings.
        /// </summary>
        public static bool GetButton(string name) => s_buttons.Contains(name);
        public static bool GetButtonDown(string name) => s_buttonsDown.Contains(name);
        public static bool GetButtonUp(string name) => s_buttonsUp.Contains(name);

        // Axes hold the value the host set (0 for an axis never set).
        public static float GetAxis(string name) => s_axes.TryGetValue(name, out float v) ? v : 0f;
        /// <summary>
        /// Here this returns the same stored value as GetAxis. In Unity, GetAxis is smoothed for
        /// keyboard and joystick input while GetAxisRaw is not, and both throw an ArgumentException
        /// for an axis that is not set up instead of returning 0.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static Vector3 mousePosition => s_mousePosition;
        public static bool anyKey => s_keys.Count > 0 || s_buttons.Count > 0;
        public static bool anyKeyDown => s_keysDown.Count > 0 || s_buttonsDown.Count > 0;
        /// <summary>
        /// This is always 0, so no touch is ever reported here; Unity returns the number of touches
        /// currently on the device.
        /// </summary>
        public static int touchCount => 0;

        // Unity's key names: "a", "1", "f9", "space", "return", "escape", "up", "left shift", "[1]", "mouse 0"...
        static KeyCode KeyFromName(string name)
        {
            string n = (name ?? "").Trim().ToLowerInvariant();
            if (n.Length == 1)
            {
                char c = n[0];
                if (c >= 'a' && c <= 'z') return KeyCode.A + (c - 'a');
                if (c >= '0' && c <= '9') return KeyCode.Alpha0 + (c - '0');
            }
            if (n.Length == 3 && n[0] == '[' && n[2] == ']' && n[1] >= '0' && n[1] <= '9') return KeyCode.Keypad0 + (n[1] - '0');
            if (n.Length >= 2 && n[0] == 'f' && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 15) return KeyCode.F1 + (f - 1);
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m) && m >= 0 && m <= 6) return KeyCode.Mouse0 + m;
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "escape": return KeyCode.Escape;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
                case "delete": return KeyCode.Delete;
                case "insert": return KeyCode.Insert;
                case "home": return KeyCode.Home;
                case "end": return KeyCode.End;
                case "page up": return KeyCode.PageUp;
                case "page down": return KeyCode.PageDown;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
                case "[/]": return KeyCode.KeypadDivide;
                case "[*]": return KeyCode.KeypadMultiply;
                case "[-]": return KeyCode.KeypadMinus;
                case "[+]": return KeyCode.KeypadPlus;
                case "menu": return KeyCode.Menu;
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
