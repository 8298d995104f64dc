using UnityEngine;

/// <summary>
/// State is static so AddBonus and AddTrick work without a reference. Every BonusDisplay in the
/// scene shows the same text.
/// </summary>
public class BonusDisplay : MonoBehaviour {

  /// <summary>
  /// Speed at which the bonus amount fades in.
  /// </summary>
  const float FADE_IN_TIME = 1.0f;

  /// <summary>
  /// Speed at which the bonus amount fades out.
  /// </summary>
  const float FADE_OUT_TIME = 6.0f;

  #region Fields

  /// <summary>
  /// Transparency level of the bonus amount text.
  /// </summary>
  static float bonusTextAlpha = 0.0f;

  /// <summary>
  /// Transparency level of the trick name text.
  /// </summary>
  static float trickTextAlpha = 0.0f;

  /// <summary>
  /// Reference to a text mesh used to display a bonus amount.
  /// </summary>
  public TextMesh textMeshBonus;

  /// <summary>
  /// Reference to a text mesh used to display a trick name.
  /// </summary>
  public TextMesh textMeshTrick;

  /// <summary>
  /// Indicator which shows if the bonus text is fading in.
  /// </summary>
  public static bool isBonusFadingIn = false;
  
  /// <summary>
  /// Indicator which shows if the bonus text is fading out.
  /// </summary>
  public static bool isBonusFadingOut = false;

  /// <summary>
  /// Indicator which shows if the trick text is fading in.
  /// </summary>
  public static bool isTrickFadingIn = false;

  /// <summary>
  /// Indicator which shows if the trick text is fading out.
  /// </summary>
  public static bool isTrickFadingOut = false;

  /// <summary>
  /// The current amount of bonus earned. Used as a mirror for the display.
  /// </summary>
  public static string bonusAmount;


  /// <summary>
  /// The current trick name. Used as a mirror for the display.
  /// </summary>
  public static string trickDisplay;

  #endregion

  #region Methods

  /// <summary>
  /// Use for initialization.
  /// </summary>
  private void Start()
  {
    // Only the bonus alpha is zeroed here. The trick material alpha is first set in Update.
    textMeshBonus.GetComponent<Renderer>().material.color = new Color(textMeshBonus.GetComponent<Renderer>().material.color.r, textMeshBonus.GetComponent<Renderer>().material.color.g, textMeshBonus.GetComponent<Renderer>().material.color.b, 0);

    bonusAmount = "";
    bonusTextAlpha = 0.0f;
    trickTextAlpha = 0.0f;

    isBonusFadingIn = isBonusFadingOut = false;
    isTrickFadingIn = isTrickFadingOut = false;
  }

  /// <summary>
  /// Called every frame.
  /// </summary>
  void Update()
  {
    textMeshBonus.text = bonusAmount;
    textMeshTrick.text = trickDisplay;

    textMeshBonus.GetComponent<Renderer>().material.color = new Color(textMeshBonus.GetComponent<Renderer>().material.color.r, textMeshBonus.GetComponent<Renderer>().material.color.g, textMeshBonus.GetComponent<Renderer>().material.color.b, bonusTextAlpha);
    textMeshTrick.GetComponent<Renderer>().material.color = new Color(textMeshTrick.GetComponent<Renderer>().material.color.r, textMeshTrick.GetComponent<Renderer>().material.color.g, textMeshTrick.GetComponent<Renderer>().material.color.b, trickTextAlpha);

    // Fading in and fading out never run in the same frame, and fading in takes priority.
    if (isBonusFadingIn)
      FadeIn();
    else if (isBonusFadingOut)
      FadeOut();

    if (isTrickFadingIn)
      FadeTrickIn();
    else if (isTrickFadingOut)
      FadeTrickOut();
  }

  /// <summary>
  /// Show a bonus amount on the display, prefixed with a plus sign.
  /// </summary>
  public static void AddBonus(int bonus, float time)
  {
    // The time argument is not read.
    bonusAmount = "+" + bonus;
    bonusTextAlpha = 0.0f;

    isBonusFadingIn = true;
    isBonusFadingOut = false;
  }

  /// <summary>
  /// Show a bonus text on the display as it is.
  /// </summary>
  public static void AddBonus(string bonus, float time)
  {
    bonusAmount = bonus;
    bonusTextAlpha = 0.0f;

    isBonusFadingIn = true;
    isBonusFadingOut = false;
  }

  /// <summary>
  /// Add the name of a trick to the display and also show the bonus.  Ignored while another trick is displaying.
  /// </summary>
  public static void AddTrick(string trickName, int bonus)
  {
    // If nothing is displaying, then show this bonus
    if (trickTextAlpha == 0.0f)
    {  
      // Ignored unless the trick alpha is exactly 0. FadeTrickOut snaps it to 0, so a new trick
      // waits until the last one has fully faded.
      AddBonus (bonus, 999f);

      trickDisplay = trickName;
      trickTextAlpha = 0.0f;

      isTrickFadingIn = true;
      isTrickFadingOut = false;
    }
  }

  /// <summary>
  /// Adds the trick name the display based in the mission complete loot.
  /// </summary>
  /// <param name="trickName">Trick name.</param>
  public static void MissionComplete(string trickName)
  {
    // Unlike AddTrick, this always replaces the trick text and restarts its fade from 0.
    trickDisplay = trickName;
    trickTextAlpha = 0.0f;

    isTrickFadingIn = true;
    isTrickFadingOut = false;
  }
  #endregion

  #region Utility methods

  /// <summary>
  /// Fades the text into display.
  /// </summary>
  void FadeIn()
  {
    // Lerp moves a fixed fraction of the remaining distance each frame, at rate FADE_IN_TIME * 2 =
    // 2 per second. The gap shrinks about like e^(-2t), so reaching 0.99 takes about 2.3 s. Larger
    // constants mean faster fades, not longer ones.
    if (bonusTextAlpha < 1.0f - 0.01f)
      bonusTextAlpha = Mathf.Lerp(bonusTextAlpha, 1.0f, Time.deltaTime * (FADE_IN_TIME * 2));
    else
    {
      bonusTextAlpha = 1.0f;

      // Fading out starts as soon as full alpha is reached, with no hold time.
      isBonusFadingIn = false;
      isBonusFadingOut = true;
    }
  }

  /// <summary>
  /// Fades the text out of display.
  /// </summary>
  void FadeOut()
  {
    // FADE_OUT_TIME / 3 is also 2 per second, so falling to 0.01 takes about 2.3 s before the snap
    // to 0.
    if (bonusTextAlpha > 0.0f + 0.01f)
      bonusTextAlpha = Mathf.Lerp(bonusTextAlpha, 0.0f, Time.deltaTime * (FADE_OUT_TIME / 3));
    else
    {
      bonusTextAlpha = 0.0f;
      isBonusFadingOut = false;
    }
  }

  /// <summary>
  /// Fades the trick text into display.
  /// </summary>
  void FadeTrickIn()
  {
    if (trickTextAlpha < 1.0f - 0.01f)
      trickTextAlpha = Mathf.Lerp(trickTextAlpha, 1.0f, Time.deltaTime * (FADE_IN_TIME * 2));
    else
    {
      trickTextAlpha = 1.0f;

      // Fading out starts as soon as full alpha is reached, with no hold time.
      isTrickFadingIn = false;
      isTrickFadingOut = true;
    }
  }

  /// <summary>
  /// Fades the trick text out of display.
  /// </summary>
  void FadeTrickOut()
  {
    if (trickTextAlpha > 0.0f + 0.01f)
      trickTextAlpha = Mathf.Lerp(trickTextAlpha, 0.0f, Time.deltaTime * (FADE_OUT_TIME / 3));
    else
    {
      trickTextAlpha = 0.0f;
      isTrickFadingOut = false;
    }
  }

  #endregion
}
