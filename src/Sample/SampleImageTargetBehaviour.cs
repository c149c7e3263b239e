using UnityEngine;
using EasyAR;

namespace Sample
{
    /// <summary>
    /// Image target that logs the EasyAR load, unload, found and lost events for itself.
    /// </summary>
    public class SampleImageTargetBehaviour : ImageTargetBehaviour
    {
        GameObject map_manager;
        protected override void Awake()
        {
            base.Awake();
            TargetFound += OnTargetFound;
            TargetLost += OnTargetLost;
            TargetLoad += OnTargetLoad;
            TargetUnload += OnTargetUnload;
            // Looked up by name once; it stays null if no object with that name exists at Awake.
            map_manager = GameObject.Find("Map_manager");
        }

        /// <summary>
        /// Callback of “A Target is found”
        /// </summary>
        /// <param name="behaviour">
        /// The TargetAbstractBehaviour of the found target, it includes the Target property.
        /// </param>
        void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("66");
            // Reads this component's Target rather than the behaviour argument.
            Debug.Log("Found: " + Target.Id);
        }

        /// <summary>
        /// Callback of “A Target is lost”
        /// </summary>
        /// <param name="behaviour">
        /// The TargetAbstractBehaviour of the lost target, it includes the Target property.
        /// </param>
        void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("88");
            Debug.Log("Lost: " + Target.Id);
        }

        /// <summary>
        /// Callback of "A Target is loaded"
        /// </summary>
        /// <param name="behaviour">
        /// The ImageTargetBaseBehaviour of the loaded target, it includes the Target property.
        /// </param>
        /// <param name="tracker">The tracker that this target is added to(It may not be activated at the moment).</param>
        /// <param name="status">
        /// If it is true,it's load successfully. Else not.
        /// </param>
        void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("661");
            // When status is false the load failed, but Id and Name are still logged.
            Debug.Log("Load target (" + status + "): " + Target.Id + " (" + Target.Name + ")  -> " + tracker);
        }

        /// <summary>
        /// Callback of "A Target is unloaded"
        /// </summary>
        /// <param name="behaviour">
        /// The ImageTargetBaseBehaviour of the unloaded target, it includes the target property.You can get the Target name and ID from it.
        /// </param>
        /// <param name="tracker">The tracker this target is added to(It may not be activated at the moment).</param>
        /// <param name="status">
        /// If it is true.it's unload successfully. Else not
        /// </param>
        void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("881");
            Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")  -> " + tracker);
        }



    }
}
