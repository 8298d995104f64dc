/*
 * Shows one IMGUI button per replay filename and loads the clicked file through the ReplayManager
 * on the same object. A successful load or Escape removes this picker and locks the cursor again.
 */
using UnityEngine;

public class ReplayDebugPicker : MonoBehaviour
{
    public string[] replayFilenames;

    public ReplayDebugPicker()
    {
        
    }

    public void Update()
    {
        // Reasserted every frame so the cursor stays usable while the picker is up.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DismissDialog();
        }
    }

    private void OnGUI()
    {
        if (replayFilenames != null)
        {
            GUILayout.BeginVertical();
            for (int i = 0; i < replayFilenames.Length; i++)
            {
                if (GUILayout.Button(new GUIContent(replayFilenames[i])))
                {
                    if (GetComponent<ReplayManager>().LoadReplayFromFile(replayFilenames[i]))
                    {
                        DismissDialog();
                        // The component has just been destroyed, so the loop stops.
                        break;
                    }
                }
            }
            GUILayout.EndVertical();
        }
    }

    private void DismissDialog()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        DestroyImmediate(this);
    }
}
