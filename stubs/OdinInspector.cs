// Stand-in for Sirenix.OdinInspector (Odin Inspector), an editor library: its attributes only shape the
// editor's inspector and do nothing here; the Serialized* bases are plain engine bases (the stand-in
// engine fills serialized fields, dictionaries included, by reflection).
using System;

namespace Sirenix.OdinInspector
{
    public enum ObjectFieldAlignment
    {
        Left,
        Center,
        Right
    }

    public sealed class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public sealed class PropertySpaceAttribute : Attribute
    {
        public PropertySpaceAttribute(float spaceBefore, float spaceAfter) { }
    }

    public sealed class PreviewFieldAttribute : Attribute
    {
        public PreviewFieldAttribute(float height, ObjectFieldAlignment alignment) { }
    }

    public sealed class HideLabelAttribute : Attribute
    {
    }

    public sealed class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition, object optionalValue) { }
    }

    public abstract class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }

    public abstract class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}
