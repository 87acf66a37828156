/*
 * Assigns a world camera to this object's Canvas: Awake, Start and Update each search for a camera
 * on the Ignore Raycast layer while worldCamera is null.
 */
using UnityEngine;

public class UIPT_PRO_BGFindCanvas : MonoBehaviour
{
    private Canvas m_Canvas;

    void Awake()
    {
        if (m_Canvas == null)
        {
            m_Canvas = this.gameObject.GetComponent<Canvas>();
        }

        if (m_Canvas != null)
        {
            if (m_Canvas.worldCamera == null)
            {
                FindCamera();
            }
        }
    }

    void Start()
    {
        if (m_Canvas == null)
        {
            m_Canvas = this.gameObject.GetComponent<Canvas>();
        }

        if (m_Canvas != null)
        {
            if (m_Canvas.worldCamera == null)
            {
                FindCamera();
            }
        }
    }

    /// <summary>
    /// Repeats the search each frame until a camera is found.
    /// </summary>
    void Update()
    {
        if (m_Canvas != null)
        {
            if (m_Canvas.worldCamera == null)
            {
                FindCamera();
            }
        }
    }

    private void FindCamera()
    {
        Camera[] _allCams = FindObjectsOfType<Camera>();

        // Each match overwrites the last, so the last matching camera wins; with no match,
        // worldCamera stays null.
        foreach(var _cam in _allCams)
        {
            if (_cam.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast"))
            {
                m_Canvas.worldCamera = _cam;
            }
        }
    }
}
