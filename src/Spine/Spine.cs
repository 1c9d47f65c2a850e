using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Spine
{
    public enum AttachmentType
    {
        Region,
        Boundingbox,
        Mesh,
        Linkedmesh,
        Path,
        Point,
        Clipping
    }
}
namespace Spine
{
    public interface IConstraint : IUpdatable
    {
        int Order { get; }
    }
}
namespace Spine
{
    public enum MixDirection
    {
        In,
        Out
    }
}
namespace Spine
{
    public enum MixPose
    {
        Setup,
        Current,
        CurrentLayered,
    }
}
namespace Spine
{
    public interface Timeline
    {
        /// <summary>Applies the timeline to the skeleton.</summary>
        /// @param skeleton The skeleton the timeline is being applied to. This provides access to the bones, slots, and other skeleton components the timeline may change.
        /// 
        /// @param lastTime The time this timeline was last applied. Timelines such as <see cref="EventTimeline"/> trigger only at specific times rather than every frame. In that case, the timeline triggers everything between <tt>lastTime</tt> (exclusive) and <tt>time</tt> (inclusive).
        /// @param time The time within the animation. Most timelines find the key before and the key after this time so they can interpolate between the keys.
        /// 
        /// @param events If any events are fired, they are added to this list. Can be null to ignore fired events or if the timeline does not fire events.
        /// 
        /// @param alpha 0 applies the current or setup value (depending on blend). 1 applies the timeline value. Between 0 and 1 applies a value between the current or setup value and the timeline value. By adjusting <code>alpha</code> over time, an animation can be mixed in or out. <code>alpha</code> can also be useful to apply animations on top of each other (layering).
        /// 
        /// @param blend Controls how mixing is applied when <code>alpha</code> < 1.
        /// 
        /// @param direction Indicates whether the timeline is mixing in or out. Used by timelines which perform instant transitions, such as <see cref="DrawOrderTimeline"/> or <see cref="AttachmentTimeline"/>.
        void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha,
            MixPose pose, MixDirection direction);

        int PropertyId { get; }
    }
}
namespace Spine
{
    enum TimelineType
    {
        Rotate,
        Translate,
        Scale,
        Shear,
        Attachment,
        Color,
        Deform,
        Event,
        DrawOrder,
        IkConstraint,
        TransformConstraint,
        PathConstraintPosition,
        PathConstraintSpacing,
        PathConstraintMix,
        TwoColor
    }
}
namespace Spine
{
    public interface IUpdatable
    {
        void Update();
    }
}
namespace Spine
{
    public interface AttachmentLoader
    {
        RegionAttachment NewRegionAttachment(Skin skin, String name, String path);
        MeshAttachment NewMeshAttachment(Skin skin, String name, String path);
        BoundingBoxAttachment NewBoundingBoxAttachment(Skin skin, String name);
        PathAttachment NewPathAttachment(Skin skin, String name);
        PointAttachment NewPointAttachment(Skin skin, String name);
        ClippingAttachment NewClippingAttachment(Skin skin, String name);
    }
}
namespace Spine
{
    public enum PositionMode
    {
        Fixed,
        Percent
    }

    public enum SpacingMode
    {
        Length,
        Fixed,
        Percent
    }

    public enum RotateMode
    {
        Tangent,
        Chain,
        ChainScale
    }
}
namespace Spine
{
    public enum BlendMode
    {
        Normal,
        Additive,
        Multiply,
        Screen
    }
}
namespace Spine
{
    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }
}
namespace Spine
{
    public enum TextureFilter
    {
        Nearest,
        Linear,
        MipMap,
        MipMapNearestNearest,
        MipMapLinearNearest,
        MipMapNearestLinear,
        MipMapLinearLinear
    }

    public enum TextureWrap
    {
        MirroredRepeat,
        ClampToEdge,
        Repeat
    }
}
namespace Spine
{
    public enum Format
    {
        Alpha,
        Intensity,
        LuminanceAlpha,
        RGB565,
        RGBA4444,
        RGB888,
        RGBA8888
    }
}
namespace Spine
{
    [Flags]
    public enum TransformMode
    {
        Normal = 0,
        OnlyTranslation = 7,
        NoRotationOrReflection = 1,
        NoScale = 2,
        NoScaleOrReflection = 6
    }
}
