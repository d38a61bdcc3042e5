/*
 * Lets only one active instance per concrete T run its setup. The first instance to Awake becomes
 * master, sets the static flag and calls SafeStart; later instances log an error and disable
 * themselves without calling it. The flag lives in a generic class, so each T has its own flag,
 * and destroying the master clears it.
 */
using UnityEngine;

/*
  Usage:
        Inherit from DuplicateSafeComponent<{type}> and make sure to put all calls in Start() into SafeStart() instead.
*/

namespace SelbeRio.Common
{
    public abstract class DuplicateSafeComponent<T> : MonoBehaviour
    {
        private static bool masterInstanceFound = false;
        private bool thisIsMaster = false;

        protected abstract void SafeStart();

        public void Awake()
        {
            if (masterInstanceFound)
            {
                Debug.LogError("A " + this.GetType().Name + " has more then 1 instance active.");
                this.enabled = false;
                return;
            }

            thisIsMaster = true;
            masterInstanceFound = true;
            SafeStart();
        }

        public void OnDestroy()
        {
            if (thisIsMaster)
            {
                Debug.Log("Clearing masterInstanceFound for: " + this.GetType().Name);
                masterInstanceFound = false;
            }
        }
    }
}
