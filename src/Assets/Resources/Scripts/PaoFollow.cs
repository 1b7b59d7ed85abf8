/*
 * Rotates the cannon every frame so it faces the mouse, using the cursor projected onto the canvas
 * plane through MainCamera.
 */
using UnityEngine;

public class PaoFollow : MonoBehaviour {

    public RectTransform UGUICanvas;
    public Camera MainCamera;

    void Update()
    {
            Vector3 mousePos;
            //以主相机为内容转换鼠标坐标
            RectTransformUtility.ScreenPointToWorldPointInRectangle(UGUICanvas, new Vector2(Input.mousePosition.x, Input.mousePosition.y), MainCamera, out mousePos);
            float ang;
            //鼠标在炮台右侧
            if (mousePos.x > transform.position.x)
            {
                // Vector3.Angle is unsigned, so the cursor's side sets the sign: straight right
                // gives -90, straight left gives 90.
                ang = -Vector3.Angle(Vector3.up, mousePos - transform.position);
            }
            else
            {
                ang = Vector3.Angle(Vector3.up, mousePos - transform.position);
            }
            //实现跟随
            transform.localRotation = Quaternion.Euler(0, 0, ang);

    }
}
