/*
 * Loads or unloads one scene, chosen by build index, when a collider whose layer passes the mask
 * check enters this object's trigger. LOAD adds the scene additively through SceneLoader, and
 * UNLOAD unloads it asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RALNEDEX;

[RequireComponent(typeof(Collider))]
public class AdditionalSceneZone : MonoBehaviour
{
    public enum ZoneType
    {
        LOAD, UNLOAD
    }

    public LayerMask mask = 0;
    public ZoneType type = ZoneType.LOAD;

    [HideInInspector]
    public int sceneIndex = 0;

    private void OnTriggerEnter(Collider c)
    {
        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
        {
            switch (type)
            {
                case ZoneType.LOAD:
                    // Checking isLoaded first stops a repeat entry from adding a second copy of
                    // the scene, and the matching check below skips unloading a scene that is not
                    // loaded.
                    if (!SceneManager.GetSceneByBuildIndex(sceneIndex).isLoaded)
                        SceneLoader.LoadScene(sceneIndex, false, true, LoadSceneMode.Additive);
                    break;
                case ZoneType.UNLOAD:
                    if (SceneManager.GetSceneByBuildIndex(sceneIndex).isLoaded)
                        SceneManager.UnloadSceneAsync(sceneIndex);
                    break;
            }
        }
    }
}
