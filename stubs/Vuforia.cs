// Stand-in du SDK Vuforia : les classes de base des scripts de src/Vuforia. La caméra n'existe
// pas ici : l'hôte rapporte l'état de la cible par ReportStatus. Ce n'est pas le SDK.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        Status status = Status.NOT_FOUND;
        public string TrackableName { get; set; }

        // un gestionnaire reçoit tout de suite l'état courant, puis chaque changement
        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            handlers.Add(trackableEventHandler);
            trackableEventHandler.OnTrackableStateChanged(status, status);
        }

        // ce que la caméra rapporte de la cible
        public void ReportStatus(Status newStatus)
        {
            Status previous = status;
            status = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FactorySetter : Attribute { }

    public class BehaviourComponentFactory
    {
        public static BehaviourComponentFactory Instance { get; set; }
    }

    public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory { }
}
