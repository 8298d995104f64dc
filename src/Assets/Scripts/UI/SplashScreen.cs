/*
 * Runs the splash sequence as three coroutines in a chain. First a full-screen image fades from
 * opaque to clear. Then a prompt slides in from the left. Finally, any keyboard key or any button
 * on the first Rewired player moves on. PlaySplash waits on each coroutine, so each stage starts
 * only after the one before it ends. The next scene depends on a saved flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

namespace AbsoluteDriftGame {
    public class SplashScreen : MonoBehaviour
    {
        //gui
        public RectTransform anyKeyToEnter;
        public RawImage fadeInHack;

        private Vector3 target;

        void Start()
        {
            print("---------------------Splash Screen---------------------");
            Cursor.visible = false;

            target = new Vector3(0, 0, 0);

            // Starts the prompt 400 units to the left of its resting position at the origin;
            // SlideInControl moves it back.
            anyKeyToEnter.anchoredPosition = new Vector3(target.x - 400, target.y, target.z);

            //#hax # fadein # image
            fadeInHack.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, -5);
            // Sized to the whole screen so the fade image covers everything.
            fadeInHack.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);

            StartCoroutine(PlaySplash());
        }

        IEnumerator PlaySplash() {
            yield return StartCoroutine(FadeIn());
            print("Splash Screen Fade In");
            yield return StartCoroutine(SlideInControl());
            print("Splash Screen - Slide in Press Any Key");
            yield return StartCoroutine(CheckInput());
            print("Splash Screen - Check for Input");
            yield break;
        }

        IEnumerator FadeIn()
        {
            yield return new WaitForSeconds(1.4f);

            // Alpha drops by 1/80 each frame, so the fade takes about 80 frames whatever the frame
            // rate: about 1.33 s at 60 fps.
            float time = 80f;
            float alpha = 1;
            float rate = 1f / time;
            while (alpha >= 0f)
            {
                alpha -= rate;
                fadeInHack.color = new Color(fadeInHack.color.r, fadeInHack.color.g, fadeInHack.color.b, alpha);
                yield return null;
            }
        }

        IEnumerator SlideInControl()
        {
            yield return new WaitForSeconds(.5f);

            //slide into position
            float time = 1f;
            float t = 0f;
            Vector3 startpos = anyKeyToEnter.anchoredPosition;
            while (t <= 1f)
            {
                // This step uses time, not frames, so the slide takes about one second. The last
                // frame can push t a little above 1, but SmoothStep clamps it, so the prompt stops
                // exactly at target.
                t += Time.deltaTime / time;
                anyKeyToEnter.anchoredPosition = Vector3.Lerp(startpos, target, Mathf.SmoothStep(0f, 1f, t));
                yield return 0;
            }
        }

        IEnumerator CheckInput()
        {
            while (true)
            {
                // Checked once per frame; either legacy input or Rewired player 0 can continue.
                if (Input.anyKeyDown || ReInput.players.GetPlayer(0).GetAnyButtonDown()) {
                    print("Key Pressed: Going to Main Menu or GDPR screen");
                    DoPostSplashSceneLoading();
                    yield break;
                }
                yield return null;
            }
        }

		private void DoPostSplashSceneLoading() {

            // A flag value of 0, or a missing key, loads build index 39; any other value loads
            // index 3. Both fade through white.
            if (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 0) == 0)
            {
                print("---------------------displaying GDPR---------------------");
                AutoFade.LoadLevel(39, 0.9f, 1f, Color.white);
            }
            else
            {
                AutoFade.LoadLevel(3, 0.9f, 1f, Color.white);
            }
		}

    }
}
