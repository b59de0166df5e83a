// Building blocks of the host's scene builders: named children, components, and the inspector fields a
// scene file would have set.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class SceneParts
    {
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        // a chain of children along a path "A/B/C"
        public static GameObject Path(GameObject parent, string path)
        {
            foreach (string name in path.Split('/')) parent = Child(parent, name);
            return parent;
        }

        public static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        public static Component Add(GameObject parent, string name, Type type)
        {
            return Child(parent, name).AddComponent(type);
        }

        /// <summary>Fills the unset public GameObject, Transform and Component fields of a game component with a
        /// child named after the field, holding the field's component type (and fills that in turn).</summary>
        public static T Fill<T>(T component) where T : Component
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) is UnityEngine.Object set && set) continue;
                if (field.FieldType == typeof(GameObject))
                    field.SetValue(component, Child(component.gameObject, field.Name));
                else if (field.FieldType == typeof(Transform))
                    field.SetValue(component, Child(component.gameObject, field.Name).transform);
                else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                {
                    Component child = Add(component.gameObject, field.Name, field.FieldType);
                    if (field.FieldType.Assembly == typeof(GameController).Assembly) Fill(child);
                    field.SetValue(component, child);
                }
            }
            return component;
        }
    }
}
