/*
 * A gong that plays a bell and awards 10 points when a car strikes it faster than speed 4. After a
 * hit, further strikes are ignored until about 2 seconds pass.
 */
using UnityEngine;

public class Gong : MonoBehaviour
{

    private float timeSinceLastHit;
    const float TIME_BETWEEN_HITS = 2f;

    /// <summary>
    /// Set on a scoring hit; Update clears it once timeSinceLastHit passes TIME_BETWEEN_HITS.
    /// </summary>
    bool justHit;

    const int POINTS = 10;

    /// <summary>
    /// Chooses the bell: 1 low, 2 medium, 3 high; any other value plays nothing, though points are
    /// still awarded.
    /// </summary>
    public int songIndex = 1;

    // Use this for initialization
    void Start()
	{
		timeSinceLastHit = 0f;
		justHit = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(justHit)
		{
			timeSinceLastHit += Time.deltaTime;
			if(timeSinceLastHit > TIME_BETWEEN_HITS)
			{
				justHit = false;
				timeSinceLastHit = 0f;
			}
		}
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Car"))
        {
            if (collision.relativeVelocity.magnitude > 4 && justHit == false)
            {
                PlaySound();

                justHit = true;

                BonusDisplay.AddBonus(POINTS, 0f);
                // Adds the 10 points straight to totalPoints, and the display shows 10 with no
                // multiplier.
                GameEntryPoint.levelManager.pointsManager.totalPoints += POINTS;
            }
        }   
    }

    void PlaySound()
    {
        if (songIndex == 1)
        {
            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_LOW);
        }
        else if (songIndex == 2)
        {
            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_MED);
        }
        else if (songIndex == 3)
        {
            AudioSingleton.instance.PlaySoundEffect(SoundEffectConstants.BELL_HIGH);
        }
    }
}
