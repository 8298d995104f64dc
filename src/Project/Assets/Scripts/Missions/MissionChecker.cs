/*
 * Base behaviour for a mission trigger zone. On Start it collects the TextMesh labels and
 * red-material renderers under its parent. If isThisMissionUnlocked reports the mission done, it
 * hides the labels, whitens the red materials and deactivates itself. Subclasses supply the unlock
 * check, trigger handling and unlock action, and must assign WORLD_CONSTANT and MISSION_CONSTANT
 * before this Start runs, since the unlock check reads them. FadeOutText and FadeToWhite are
 * coroutines for the completion animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MissionChecker : MonoBehaviour
{
    /// <summary>
    /// Filled only in Start; FadeOutText checks for null in case Start has not run.
    /// </summary>
    TextMesh[] textMeshes;
    /// <summary>
    /// Renderers under the parent whose material instance is named "Red (Instance)", the name Unity
    /// gives a copy of the Red material made when .material is read.
    /// </summary>
    List<MeshRenderer> containerMeshes;
    Material redMaterial;
    Material whiteMaterial;

    [HideInInspector]
    public int WORLD_CONSTANT;

    [HideInInspector]
    public string MISSION_CONSTANT;

    public abstract bool isThisMissionUnlocked();

    public abstract void OnTriggerEnter(Collider other);

    public abstract void UnlockingAction();

    public virtual void Start()
    {
        textMeshes = transform.parent.gameObject.GetComponentsInChildren<TextMesh>();
        containerMeshes = new List<MeshRenderer>();
        MeshRenderer[] containerRenderers = transform.parent.gameObject.GetComponentsInChildren<MeshRenderer>();
        // Its color is the red reference for the whitening check and for both Lerp fades.
        redMaterial = (Material)Resources.Load("Materials/Red", typeof(Material));
        foreach(MeshRenderer r in containerRenderers)
        {
            if (r.material.name == "Red (Instance)")
            {
                containerMeshes.Add(r);
            }
           
        }
       

        if (isThisMissionUnlocked())
        {
            foreach(TextMesh t in textMeshes)
                t.gameObject.SetActive(false);
            //set container mats to white
            foreach (MeshRenderer meshRender in containerMeshes)
            {
                foreach(Material mat in meshRender.materials)
                {
                    // Only materials whose color matches the red reference turn white; other
                    // materials on the same renderer keep their color.
                    if(mat.color == redMaterial.color)
                    {
                        mat.color = Color.white;
                    }
                }
               
            }

            // Turns off the trigger zone so an already completed mission cannot be run again this
            // session.
            gameObject.SetActive(false);
        }
    }

    public IEnumerator FadeOutText()
    {
        if (textMeshes != null)
        {
            float time = 50.0f;
            float alpha = 1.0f;
            // Alpha drops by 1/50 = 0.02 per frame, so the fade takes about 50 frames however long
            // each frame is.
            float rate = 1.0f / time;

            while (alpha >= 0)
            {
                alpha -= rate;
                foreach (TextMesh t in textMeshes)
                    t.GetComponent<Renderer>().material.color = new Color(t.GetComponent<Renderer>().material.color.r, t.GetComponent<Renderer>().material.color.g, t.GetComponent<Renderer>().material.color.b, alpha);
                foreach (MeshRenderer meshRender in containerMeshes)
                {
                    foreach (Material mat in meshRender.materials)
                    {
                            // Unlike Start, this tints every material on the collected renderers,
                            // not only the red-matching ones; at t = 1 - alpha, alpha 0.5 gives a
                            // color halfway to white.
                            mat.color =  Color.Lerp(redMaterial.color, Color.white,1-alpha);
                    }

                }
                yield return null;
            }
        }
        else
        {
            Debug.Log("Text Meshes are null");
        }
        // Runs even when the labels were null, so the zone is always deactivated at the end.
        gameObject.SetActive(false);
    }

    public IEnumerator FadeToWhite()
    {
       
        if (containerMeshes != null)
        {
            float time = 1.0f;
            float elapsedTime = 0.0f;

            // Time-based, unlike FadeOutText: t = elapsedTime / 1.0, so after 0.25 s the
            // containers are a quarter of the way from red to white.
            while (elapsedTime< time)
            {
                foreach (MeshRenderer meshRender in containerMeshes)
                {
                    foreach (Material mat in meshRender.materials)
                    {
                        mat.color = Color.Lerp(redMaterial.color, Color.white, elapsedTime / time);
                    }
                }
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            Debug.Log("Model Meshes are null");
        }
    }

}
