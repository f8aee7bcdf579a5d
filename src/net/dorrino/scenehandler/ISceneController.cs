/*
 * What a scene controller offers other code: closing its scene, giving its Unity scene, and
 * disposing of its command queue.
 */
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace net.dorrino.scenehandler
{
    public interface ISceneController
    {
        Task Close();

        Scene GetScene();

        void DisposeCommandQueue();
    }
}
