/*
 * Shows or hides this object's renderers and colliders as the tracking status of the
 * TrackableBehaviour on the same GameObject changes. Start finds that behaviour and registers this
 * handler with it. The behaviour then calls OnTrackableStateChanged, which treats DETECTED,
 * TRACKED and EXTENDED_TRACKED as found and any other status as lost.
 */
using UnityEngine;

namespace Vuforia {

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler {

    #region PRIVATE_MEMBER_VARIABLES
    /// <summary>
    /// Set in Start; it stays null when this GameObject has no TrackableBehaviour, and then no
    /// handler is registered.
    /// </summary>
    private TrackableBehaviour mTrackableBehaviour;
    #endregion // PRIVATE_MEMBER_VARIABLES

    #region UNTIY_MONOBEHAVIOUR_METHODS
    void Start() {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Unity's implicit bool on Object is false for null or destroyed components.
        if (mTrackableBehaviour) {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus) {
        // previousStatus is not read, so a repeated status simply runs the same enable or disable
        // pass again.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) {
            OnTrackingFound();
        }
        else {
            OnTrackingLost();
        }
    }
    #endregion // PUBLIC_METHODS

    #region PRIVATE_METHODS
    private void OnTrackingFound() {
        // Passing true includes components on inactive children, and the search also covers this
        // GameObject's own components.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents) {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents) {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    /// <summary>
    /// Mirror of OnTrackingFound: it switches off the same set of renderers and colliders.
    /// </summary>
    private void OnTrackingLost() {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Disable rendering:
        foreach (Renderer component in rendererComponents) {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents) {
            component.enabled = false;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
    #endregion // PRIVATE_METHODS
}
}
