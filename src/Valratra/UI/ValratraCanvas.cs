/*
 * Empty abstract base that derives from SingletonMonobehaviour<T> and adds no members.
 */
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.UI
{
    public abstract class ValratraCanvas<T> : SingletonMonobehaviour<T> where T : MonoBehaviour
    {
    }
}
