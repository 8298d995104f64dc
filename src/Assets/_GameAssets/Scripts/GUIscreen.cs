/*
 * Base for immediate-mode GUI screens: it builds white and black centred 52-point text styles from
 * a Resources font and leaves Draw empty for subclasses to override.
 */
using UnityEngine;

public class GUIscreen
    {
        public GUIStyle guiStyle;
        public GUIStyle guiStyleBlack;
        /// <summary>
        /// Static, so it is shared by all screens rather than held per instance.
        /// </summary>
        public static bool isDisplayed;

        public GUIscreen()
        {
            guiStyle = new GUIStyle();
            // Resources.Load returns null if the asset is absent, and the as cast then leaves the
            // style's font null.
            guiStyle.font = Resources.Load("Fonts/BebasNeue") as Font;
            guiStyle.fontSize = 52;
            guiStyle.alignment = TextAnchor.MiddleCenter;
            guiStyle.normal.textColor = Color.white;

            guiStyleBlack = new GUIStyle();
            guiStyleBlack.font = Resources.Load("Fonts/BebasNeue") as Font;
            guiStyleBlack.fontSize = 52;
            guiStyleBlack.alignment = TextAnchor.MiddleCenter;
            guiStyleBlack.normal.textColor = Color.black;
        }

        public virtual void Draw()
        {

        }

        /// <summary>
        /// Creates a new 1x1 black texture on every call and covers the middle half of the screen;
        /// e.g. 1920x1080 gives Rect(480, 270, 960, 540).
        /// </summary>
        void DrawBackground()
        {
            Texture2D backgroundTexture = new Texture2D(1, 1);
            backgroundTexture.SetPixel(0, 0, Color.black);
            backgroundTexture.Apply();

            // Changes the shared GUI skin, so later GUI.Box calls using that skin also get the
            // black background.
            GUI.skin.box.normal.background = backgroundTexture;
            GUI.Box(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 2 - Screen.height / 4, Screen.width / 2, Screen.height / 2), GUIContent.none);
        }
    }
