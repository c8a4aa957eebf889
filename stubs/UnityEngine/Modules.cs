// Stand-ins for Unity's scene, navigation and UI modules: only what the game's scripts and the example call.
using System;
using N = System.Numerics;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<int> build;

        /// <summary>
        /// Swaps scenes at once, during the call, unlike Unity, where the new scene loads in the
        /// next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            Debug.Log("Scene " + sceneBuildIndex + " loads");
            build(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        N.Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target.vector;
            return true;
        }

        void Update()
        {
            if (destination is N.Vector3 to)
            {
                var way = to - transform.position.vector;
                var step = speed * Time.deltaTime;
                transform.position = new Vector3(way.Length() <= step ? to : transform.position.vector + N.Vector3.Normalize(way) * step);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
