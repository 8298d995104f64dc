// Flat point values of the legacy scoring pieces (ClippingPointMono).
public static class ScoringVars
{
    // A clipping point touched scores as much as a score pick-up (ScorePickUp adds 500).
    public const int CLIPPING = 500;
}
