// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes by build index. A load
// completes within a few frames; it destroys the objects not kept by DontDestroyOnLoad, and the
// host builds the new scene's objects (Host.onSceneLoaded).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int sceneIndex;
        internal int frames;

        internal AsyncOperation(int sceneIndex) { this.sceneIndex = sceneIndex; }

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static int activeIndex;
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static Scene GetActiveScene() { return new Scene { buildIndex = activeIndex }; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation(sceneBuildIndex);
            loads.Add(operation);
            return operation;
        }

        /// <summary>Host side: the scene the next play starts in.</summary>
        public static void SetActiveSceneIndex(int sceneBuildIndex) { activeIndex = sceneBuildIndex; }

        /// <summary>At the end of each frame: progress grows to 0.9, then the third frame switches the scene.</summary>
        internal static void Advance()
        {
            foreach (AsyncOperation operation in loads.ToArray())
            {
                operation.frames++;
                if (operation.frames < 3)
                {
                    operation.progress = 0.45f * operation.frames;
                    continue;
                }
                loads.Remove(operation);
                Host.UnloadScene();
                activeIndex = operation.sceneIndex;
                operation.progress = 1f;
                operation.isDone = true;
                Host.onSceneLoaded?.Invoke(operation.sceneIndex);
            }
        }

        internal static void HostReset()
        {
            activeIndex = 0;
            loads.Clear();
        }
    }
}
