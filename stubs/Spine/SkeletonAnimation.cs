// Stands in for Spine-Unity's SkeletonRenderer and SkeletonAnimation (namespace Spine.Unity): a component that
// owns a Skeleton and an AnimationState and advances the animation by UnityEngine.Time.deltaTime * timeScale
// in Update. Rendering is not rebuilt; the MeshRenderer it requires holds the sorting order.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public string initialSkinName = "default";
        protected Skeleton skeleton;

        public bool valid => skeleton != null && ReferenceEquals(skeleton.owner, this);

        public Skeleton Skeleton
        {
            get { Initialize(false); return skeleton; }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            skeleton = new Skeleton(this);
            skeleton.SetSkin(initialSkinName);
            // [RequireComponent(typeof(MeshRenderer))] in Spine-Unity.
            if (GetComponent<MeshRenderer>() == null)
                gameObject.AddComponent<MeshRenderer>();
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        // The animation set in the inspector, played when the component initializes.
        [SerializeField] protected string _animationName;
        public bool loop;
        public float timeScale = 1f;
        protected AnimationState state;

        public AnimationState AnimationState
        {
            get { Initialize(false); return state; }
        }

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            base.Initialize(overwrite);
            state = new AnimationState();
            if (!string.IsNullOrEmpty(_animationName))
                state.SetAnimation(0, _animationName, loop);
        }

        public virtual void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }

        // For the host's part: raises an event that the animation's art would key (e.g. "firework").
        public void RaiseEvent(string eventName)
        {
            AnimationState.RaiseEvent(eventName);
        }
    }
}
