/*
 * Game-services delegate whose authentication and score callbacks ignore their arguments.
 */
using Valratra.ThirdParties.GameServices;

public class TestGameServices : GameServicesDelegate
{
    
    public void OnGameServicesAuthenticated (bool success)
    {
        
    }

    public void OnScoreLoaded(string score)
    {
        
    }

}
