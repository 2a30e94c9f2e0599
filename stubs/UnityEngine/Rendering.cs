// Stand-in for Unity's rendering types (UnityEngine): Camera, renderers, meshes, particles and GUI.
// Nothing is drawn; they hold the state that the game's scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                {
                    if (c is Camera camera && !camera.destroyed && camera.enabled && camera.CompareTag("MainCamera") && camera.gameObject.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public List<float> blendShapeWeights = new List<float>();

        public void SetBlendShapeWeight(int index, float value)
        {
            while (blendShapeWeights.Count <= index)
            {
                blendShapeWeights.Add(0f);
            }
            blendShapeWeights[index] = value;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public List<int[]> submeshes = new List<int[]>();

        public int subMeshCount
        {
            get { return submeshes.Count; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])submeshes[submesh].Clone();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            while (submeshes.Count <= submesh)
            {
                submeshes.Add(new int[0]);
            }
            submeshes[submesh] = (int[])triangles.Clone();
        }

        internal Mesh Copy()
        {
            Mesh copy = new Mesh { name = name + " Instance" };
            copy.vertices = (Vector3[])vertices.Clone();
            copy.normals = (Vector3[])normals.Clone();
            copy.submeshes = submeshes.Select(t => (int[])t.Clone()).ToList();
            return copy;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool ownsMesh;

        /// <summary>Reading it gives this filter its own copy of the shared mesh, once.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownsMesh && sharedMesh != null)
                {
                    sharedMesh = sharedMesh.Copy();
                    ownsMesh = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                ownsMesh = true;
            }
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public void Play()
        {
            // Only sets a flag in this stub; no particles are emitted or simulated, unlike Unity,
            // where Play starts the system emitting.
            playing = true;
        }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            // Always returns false in this stub, so no button is ever reported as clicked, unlike
            // Unity's immediate-mode GUI, which returns true in the frame the button is clicked.
            return false;
        }
    }
}
