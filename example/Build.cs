using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Small helpers for building a scene's objects as the scene files would hold them, with blank
    /// placeholder art.
    /// </summary>
    public static class Build
    {
        public static GameObject Obj(string name, Transform parent = null, Vector3? localPosition = null, string tag = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (localPosition.HasValue)
            {
                go.transform.localPosition = localPosition.Value;
            }
            if (tag != null)
            {
                go.tag = tag;
            }
            return go;
        }

        public static GameObject Inactive(string name, Transform parent = null)
        {
            GameObject go = Obj(name, parent);
            go.SetActive(false);
            return go;
        }

        public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3? center = null)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            box.center = center ?? Vector3.zero;
            return box;
        }

        public static AnimationClip Clip(string name, float length, bool loop = false)
        {
            return new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
        }

        /// <summary>An Animation with a blank clip of the given length for each name; names in loops loop.</summary>
        public static Animation Animation(GameObject go, float length, string[] names, params string[] loops)
        {
            Animation animation = go.AddComponent<Animation>();
            animation.playAutomatically = false;
            foreach (string name in names)
            {
                animation.AddClip(Clip(name, length, Array.IndexOf(loops, name) >= 0), name);
            }
            return animation;
        }

        public static AudioClip Sound(string name, float length = 0.5f)
        {
            return new AudioClip { name = name, length = length };
        }

        public static AudioSource Source(GameObject go, string clipName, bool loop = false)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = Sound(clipName);
            source.loop = loop;
            source.playOnAwake = false;
            return source;
        }

        public static Sprite Sprite(string name)
        {
            return new Sprite { name = name };
        }

        /// <summary>A blank cube mesh: 8 corners, one submesh of 12 triangles.</summary>
        public static Mesh Cube(string name)
        {
            Mesh mesh = new Mesh { name = name };
            mesh.vertices = new Vector3[8];
            mesh.normals = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                mesh.vertices[i] = new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1) - Vector3.one * 0.5f;
                mesh.normals[i] = mesh.vertices[i].normalized;
            }
            mesh.SetTriangles(new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 }, 0);
            return mesh;
        }

        /// <summary>A visible solid block: mesh renderer and box collider.</summary>
        public static GameObject Block(string name, Transform parent, Vector3 localPosition, Vector3 size, string tag = null, bool trigger = false)
        {
            GameObject go = Obj(name, parent, localPosition, tag);
            go.AddComponent<MeshFilter>().sharedMesh = Cube(name);
            go.AddComponent<MeshRenderer>();
            Box(go, size, trigger);
            return go;
        }

        public static Text Text(Transform parent, string name, string text = "")
        {
            Text t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(Transform parent, string name, string sprite = null)
        {
            Image image = Obj(name, parent).AddComponent<Image>();
            image.sprite = Sprite(sprite ?? name);
            return image;
        }

        /// <summary>
        /// The missions UI under parent: the message that slides in from messageStart to messageEnd,
        /// and the open mark and tick of each of the three missions.
        /// </summary>
        public static void Missions(missions mission, Transform parent, Vector3 messageStart, Vector3 messageEnd)
        {
            Transform ui = Obj("MissionTicks", parent).transform;
            mission.missionMsg = Image(ui, "MissionMessage");
            mission.missionMsg.gameObject.SetActive(false);
            mission.missionCompleted = Text(mission.missionMsg.transform, "MissionCompleted");
            mission.MsgInitPos = Obj("MessageStart", ui, messageStart).transform;
            mission.MsgFinalPos = Obj("MessageEnd", ui, messageEnd).transform;
            mission.M1red = Image(ui, "Mission1Open");
            mission.M2red = Image(ui, "Mission2Open");
            mission.M3red = Image(ui, "Mission3Open");
            mission.M1tick = Image(ui, "Mission1Done");
            mission.M2tick = Image(ui, "Mission2Done");
            mission.M3tick = Image(ui, "Mission3Done");
        }

        /// <summary>A button named for what a player reads on it, with the press animation and its click wiring.</summary>
        public static Button Button(Transform parent, string name, Action onClick)
        {
            Image image = Image(parent, name);
            Button button = image.gameObject.AddComponent<Button>();
            button.image = image;
            image.gameObject.AddComponent<UIButtonAnimation>();
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }
    }
}
