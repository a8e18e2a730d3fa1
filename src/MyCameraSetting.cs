/*
 * Letterboxes the attached camera to the aspect ratio m_fX:m_fY, which is 16:9 by default. Init
 * recomputes the camera's viewport rect from the current screen size. It then places two copies of
 * m_objBackScissor, each of which needs a Camera component, over the bars left on the two sides or
 * above and below.
 */
using UnityEngine;

public class MyCameraSetting : MonoBehaviour
{

    public GameObject m_objBackScissor = null;

    public float m_fX = 16.0f;
    public float m_fY = 9.0f; // 16:9 에 대한 cm수동 스케일제어

    public void Init()
    {
        UpdateResolution();
    }

    void UpdateResolution()
    {
        Camera mainCamera = GetComponent<Camera>();

        // Without a Camera component on this object, nothing is changed and no bars are created.
        if (mainCamera == null)
            return;

        // Worked out from the full viewport each time, since Init runs again in every scene.
        mainCamera.rect = new Rect(0, 0, 1, 1);

        // ADD X value
        float scaleX = Screen.width / m_fX;

        // ADD Y value
        float scaleY = Screen.height / m_fY;

        #region 레터 박스
        // FULL X rect 
        if (scaleX > scaleY)
        {
            // Example at 2400x1080: scaleX is 150 and scaleY is 120, so difValue is 15 / 150 =
            // 0.1. The camera gets x 0.1 and width 0.8, a 1920x1080 area, and the bars cover 0 to
            // 0.1 and 0.9 to 1.
            float difValue = (scaleX - scaleY) * 0.5f;

            difValue /= scaleX;

            mainCamera.rect = new Rect(Screen.width * difValue / Screen.width + mainCamera.rect.x * (1.0f - (2 * difValue)), mainCamera.rect.y, mainCamera.rect.width * (1.0f - (2 * difValue)), mainCamera.rect.height);

            GameObject objCloneBack = Instantiate(m_objBackScissor);
            objCloneBack.GetComponent<Camera>().rect = new Rect(0, 0, Screen.width * difValue / Screen.width, 1);

            GameObject objCloneBack2 = Instantiate(m_objBackScissor);
            objCloneBack2.GetComponent<Camera>().rect = new Rect((Screen.width - Screen.width * difValue) / Screen.width, 0, Screen.width * difValue / Screen.width, 1);
        }
        // FULL Y rect
        else if (scaleX < scaleY)
        {
            // On taller screens the same steps run on the vertical axis. The camera's height
            // shrinks and the two bars sit at the bottom and top.
            float difValue = (scaleY - scaleX) * 0.5f;

            difValue /= scaleY;

            mainCamera.rect = new Rect(mainCamera.rect.x, Screen.height * difValue / Screen.height + mainCamera.rect.y * (1.0f - (2 * difValue)), mainCamera.rect.width, mainCamera.rect.height * (1.0f - (2 * difValue)));

            GameObject objCloneBack = Instantiate(m_objBackScissor);
            objCloneBack.GetComponent<Camera>().rect = new Rect(0, 0, 1, Screen.height * difValue / Screen.height);

            GameObject objCloneBack2 = Instantiate(m_objBackScissor);
            objCloneBack2.GetComponent<Camera>().rect = new Rect(0, (Screen.height - Screen.height * difValue) / Screen.height, 1, Screen.height * difValue / Screen.height);
        }


        #endregion
    }
}
