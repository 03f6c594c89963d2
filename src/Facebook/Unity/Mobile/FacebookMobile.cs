/*
 * Declares internal contracts for mobile callbacks, which arrive as string messages, and for
 * static calls into an Android Java class.
 */
using UnityEngine;

namespace Facebook.Unity.Mobile
{
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}

namespace Facebook.Unity.Mobile.Android
{
    using UnityEngine;

    internal interface IAndroidJavaClass
    {
        /// <summary>
        /// The generic overload returns a typed value from the call, while the other overload takes
        /// arguments and returns nothing.
        /// </summary>
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
