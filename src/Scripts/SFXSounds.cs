// Sound effect indices (SoundEffectConstants) played by PointsManager
public enum SFXSounds
{
    DRIFTINPROGRESS = 20,
    MULTIPLIERUP = 21,
    DRIFT_EXPIRE = 22
}
