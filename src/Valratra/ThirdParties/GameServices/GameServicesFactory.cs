/*
 * Picks the game-services implementation by checking Application.platform: the iPhone player gets
 * the iOS object, Android gets the Android object, and anything else gets the editor object. Each
 * call constructs a new object, and nothing is cached.
 */
using UnityEngine;

namespace Valratra.ThirdParties.GameServices
{
    public class GameServicesFactory
    {
        public static GameServicesObject InitGameServicesObject()
        {
            GameServicesObject gameServicesObject;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                gameServicesObject = new GameServicesObjectIOS();
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                gameServicesObject = new GameServicesObjectAndroid();
            }
            else
            {
                // On any other platform, the editor included, this returns the editor object.
                gameServicesObject = new GameServicesObjectEditor();
            }

            return gameServicesObject;
        }
    }
}
