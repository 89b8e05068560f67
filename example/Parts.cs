// The host's filler for a script's scene references: every Text, Image, Slider, Button, Animator,
// AudioSource, AudioClip or GameObject field the script holds that the scene left empty gets the
// plainest object of that kind, named after the field, under the given parent. A GameObject field
// gets a widget: a Button with an Image and a Text of its own.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Parts
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Fill<T>(T script, Transform parent, params string[] leftEmpty) where T : Component
    {
        foreach (var field in script.GetType().GetFields(Fields))
        {
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || System.Array.IndexOf(leftEmpty, field.Name) >= 0) continue;
            if (field.GetValue(script) is Object o && o != null) continue;
            var type = field.FieldType;
            object part = type == typeof(AudioClip) ? new AudioClip(field.Name)
                : type == typeof(GameObject) ? Widget(field.Name, parent).gameObject
                : type == typeof(Button) ? Widget(field.Name, parent)
                : typeof(Component).IsAssignableFrom(type) && type.Namespace != null && type.Namespace.StartsWith("UnityEngine") && type != typeof(Transform)
                    ? Make(field.Name, parent, type).GetComponent(type) : null;
            if (part != null) field.SetValue(script, part);
        }
        return script;
    }

    /// <summary>Sets a serialized field, private or not, as the scene would.</summary>
    public static void Set(Component script, string field, object value) => script.GetType().GetField(field, Fields).SetValue(script, value);

    public static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.parent = parent;
        g.transform.localPosition = Vector3.zero;
        g.transform.localRotation = Quaternion.identity;
        return g;
    }

    public static Button Widget(string name, Transform parent) =>
        Make(name, parent, typeof(RectTransform), typeof(Image), typeof(Text), typeof(Button)).GetComponent<Button>();
}
