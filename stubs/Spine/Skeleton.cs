// Stands in for the Spine runtime's Skeleton (namespace Spine): the skin, the colour alpha and the setup pose.
// The skeleton data (bones, slots, attachments) is art that is not here, so only this state is kept.
namespace Spine
{
    public class Skin
    {
        public string Name { get; }
        public Skin(string name) { Name = name; }
    }

    public class Skeleton
    {
        // The renderer that built this skeleton; a clone of a component that still points at another
        // renderer's skeleton builds its own.
        internal readonly object owner;
        public Skin Skin { get; private set; }
        public float A = 1f;

        internal Skeleton(object owner) { this.owner = owner; }

        public void SetSkin(string skinName)
        {
            Skin = string.IsNullOrEmpty(skinName) ? null : new Skin(skinName);
        }

        // Puts bones and slots back to their setup pose; the bones and slots are art that is not here.
        public void SetToSetupPose()
        {
        }
    }
}
