// Stands in for the Spine runtime's setup data and its JSON reader: bones, skins and animations
// (each lasting until its last keyframe) read with System.Text.Json; attachments are not read.
using System;
using System.IO;
using System.Text.Json;
using Microsoft.Xna.Framework;

namespace Spine
{
    // A list whose backing array is public; Items may be longer than Count.
    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length) Array.Resize(ref Items, Count * 2);
            Items[Count++] = item;
        }
    }

    public class BoneData
    {
        public string Name;
        public BoneData Parent;
        public float X, Y, Rotation, ScaleX = 1, ScaleY = 1;
    }

    public class Skin
    {
        public string Name;
        /// <summary>
        /// A null name is kept here; the Spine runtime's Skin constructor throws
        /// ArgumentNullException for a null name.
        /// </summary>
        public Skin(string name) { Name = name; }
    }

    public class Animation
    {
        public string Name;
        public float Duration;
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class Event { }

    public class RegionAttachment { }
    public class MeshAttachment { }
    public class BoundingBoxAttachment { }
    public class PathAttachment { }
    public class PointAttachment { }
    public class ClippingAttachment { }

    public class SkeletonData
    {
        public string Name;
        public ExposedList<BoneData> Bones = new ExposedList<BoneData>();
        public ExposedList<Skin> Skins = new ExposedList<Skin>();
        public ExposedList<Animation> Animations = new ExposedList<Animation>();

        /// <summary>
        /// A null name is compared like any other, so the result is null or a bone whose name is
        /// null; the Spine runtime's FindBone and FindAnimation throw ArgumentNullException for a
        /// null name.
        /// </summary>
        public BoneData FindBone(string name)
        {
            for (int i = 0; i < Bones.Count; i++) if (Bones.Items[i].Name == name) return Bones.Items[i];
            return null;
        }

        public Animation FindAnimation(string name)
        {
            for (int i = 0; i < Animations.Count; i++) if (Animations.Items[i].Name == name) return Animations.Items[i];
            return null;
        }
    }

    public class SkeletonJson
    {
        public float Scale { get; set; } = 1;
        readonly Atlas[] atlases;

        public SkeletonJson(params Atlas[] atlasArray) { atlases = atlasArray; }

        public SkeletonData ReadSkeletonData(string path)
        {
            using (Stream stream = TitleContainer.OpenStream(path))
            using (JsonDocument doc = JsonDocument.Parse(stream))
            {
                var data = new SkeletonData { Name = Path.GetFileNameWithoutExtension(path) };
                JsonElement root = doc.RootElement, e;

                if (root.TryGetProperty("bones", out e))
                    foreach (JsonElement b in e.EnumerateArray())
                    {
                        var bone = new BoneData
                        {
                            Name = b.GetProperty("name").GetString(),
                            X = Num(b, "x", 0) * Scale,
                            Y = Num(b, "y", 0) * Scale,
                            Rotation = Num(b, "rotation", 0),
                            ScaleX = Num(b, "scaleX", 1),
                            ScaleY = Num(b, "scaleY", 1),
                        };
                        if (b.TryGetProperty("parent", out JsonElement parent))
                            bone.Parent = data.FindBone(parent.GetString())
                                ?? throw new FormatException("Parent bone not found: " + parent.GetString());
                        data.Bones.Add(bone);
                    }

                // Skins: an object keyed by skin name, or an array of { "name": … } objects.
                if (root.TryGetProperty("skins", out e))
                {
                    if (e.ValueKind == JsonValueKind.Object)
                        foreach (JsonProperty s in e.EnumerateObject()) data.Skins.Add(new Skin(s.Name));
                    else if (e.ValueKind == JsonValueKind.Array)
                        foreach (JsonElement s in e.EnumerateArray()) data.Skins.Add(new Skin(s.GetProperty("name").GetString()));
                }

                if (root.TryGetProperty("animations", out e))
                    foreach (JsonProperty a in e.EnumerateObject())
                        data.Animations.Add(new Animation(a.Name, LastTime(a.Value)));
                return data;
            }
        }

        static float Num(JsonElement o, string name, float fallback) =>
            o.TryGetProperty(name, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : fallback;

        // The largest numeric "time" anywhere inside an element (0 if none).
        static float LastTime(JsonElement e)
        {
            float max = 0;
            if (e.ValueKind == JsonValueKind.Object)
                foreach (JsonProperty p in e.EnumerateObject())
                    max = Math.Max(max, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastTime(p.Value));
            else if (e.ValueKind == JsonValueKind.Array)
                foreach (JsonElement v in e.EnumerateArray()) max = Math.Max(max, LastTime(v));
            return max;
        }
    }
}
