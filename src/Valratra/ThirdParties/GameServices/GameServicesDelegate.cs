namespace Valratra.ThirdParties.GameServices
{
    /// <summary>
    /// Receives the sign-in result and the loaded score from the platform GameServicesObject.
    /// </summary>
    public interface GameServicesDelegate
    {
        void OnGameServicesAuthenticated(bool success);

        void OnScoreLoaded(string score);
    }
}
