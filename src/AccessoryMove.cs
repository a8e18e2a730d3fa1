/*
 * Lets the player drag an accessory sprite and drop it on the object named TrashBox to delete it.
 * While pressed, the sprite is drawn at a raised depth and kept in a list shared by every
 * instance, so the static isPress stays true until the last held accessory is released. Trigger
 * enter and exit with TrashBox set the flag that OnPress reads on release. If the flag is set, the
 * accessory is removed from GameManager.accList and from the current coordination's accessory list
 * at the same index, then destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccessoryMove : MonoBehaviour {
    /// <summary>
    /// Init creates this list, so SetDepth has to run before the first press.
    /// </summary>
    static List<AccessoryMove> pressObj = null;

    UISprite myImg;
    float deltaPos = 0f;
    public static bool isPress = false;
    bool isTrashBox = false;
    int myDepth = 50;

    private void Init() {
        myImg = GetComponent<UISprite>();
        // The shared list is made once, so presses of other accessories still held are kept.
        if (pressObj == null)
            pressObj = new List<AccessoryMove>();
    }

    public void SetDepth(int depth) {
        if (myImg == null) Init();

        myDepth = depth;
        myImg.depth = myDepth;

        myImg.MakePixelPerfect();
    }

    void OnDrag(Vector2 delta) {
        // Adds the length of each drag step, so steps of 3 and 4 give 7. Steps made before the
        // total passes INI.AccessoryDis are not applied, so small touches do not move the sprite.
        deltaPos += Vector2.Distance(Vector2.zero , delta);
        if (deltaPos > INI.AccessoryDis) {
            this.transform.localPosition += (Vector3)delta;
        }
    }

    void OnPress(bool pressed){
        if (pressed) {
            myImg.depth = 50 + MainSystem.GameManager.accessoryID;
            isPress = true;
            pressObj.Add(this);
        } else {
            deltaPos = 0;

            myImg.depth = myDepth;
            pressObj.Remove(this);
            if (pressObj.Count == 0) {
                isPress = false;
            }

            if (isTrashBox) {
                for (int i = 0; i < MainSystem.GameManager.accList.Count; i++) {
                    if (gameObject == MainSystem.GameManager.accList[i]) {
                        SoundManager.GetInstance().PlayOneshot(3);
                        MainSystem.curCoordi.accessory.RemoveAt(i);
                        MainSystem.GameManager.accList.Remove(gameObject);
                        Destroy(gameObject);
                    }
                }
            }

            MainSystem.GameManager.SetImgColor(false);
            isTrashBox = false;
        }
    }

    void OnTriggerEnter(Collider other) {
        Debug.Log("is Trigger enter");
        if (other.name.Equals("TrashBox")) {
            isTrashBox = true;
            MainSystem.GameManager.SetImgColor(true);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.name.Equals("TrashBox")) {
            isTrashBox = false;
            MainSystem.GameManager.SetImgColor(false);
        }
    }
}
