// Stand-in for the EasyAR SDK: an image tracker that the host, in place of the camera, tells what it sees.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EasyAR
{
    public class Target
    {
        public int Id;
        public string Name;
    }

    public class TargetAbstractBehaviour : MonoBehaviour
    {
        public Target Target;
        public event Action<TargetAbstractBehaviour> TargetFound;
        public event Action<TargetAbstractBehaviour> TargetLost;

        internal void Track(bool seen)
        {
            gameObject.SetActive(seen);
            Action<TargetAbstractBehaviour> handler = seen ? TargetFound : TargetLost;
            if (handler != null)
            {
                handler(this);
            }
        }
    }

    public class ImageTargetBaseBehaviour : TargetAbstractBehaviour
    {
        public string Name;
        public string Path;
        public ImageTrackerBaseBehaviour Tracker;
        public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetLoad;
        public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetUnload;

        // A loaded target stays inactive until the tracker finds it.
        void Start()
        {
            Tracker.Load(this);
            if (TargetLoad != null)
            {
                TargetLoad(this, Tracker, File.Exists(Path));
            }
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            Tracker.targets.Remove(this);
            if (TargetUnload != null)
            {
                TargetUnload(this, Tracker, true);
            }
        }
    }

    public class ImageTargetBehaviour : ImageTargetBaseBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    public class ImageTrackerBaseBehaviour : MonoBehaviour
    {
        int lastId;
        internal readonly List<ImageTargetBaseBehaviour> targets = new List<ImageTargetBaseBehaviour>();

        internal void Load(ImageTargetBaseBehaviour target)
        {
            targets.Add(target);
            target.Target = new Target { Id = ++lastId, Name = target.Name };
        }

        // The camera sees the image, or has lost it.
        public void See(bool seen)
        {
            // Every loaded target is found or lost together, whatever its image. EasyAR instead
            // reports each target by what the camera sees.
            foreach (ImageTargetBaseBehaviour target in targets)
            {
                target.Track(seen);
            }
        }
    }
}
