/*
 * Toggles a name list panel with a sliding motion. A press while the panel is hidden activates it
 * and targets the world origin. A press while it rests at the origin targets its recorded start
 * position. Update moves it at 100 units per second and deactivates it on reaching the start.
 */
using UnityEngine;

public class NameListMove : MonoBehaviour {

    public GameObject NameList;

    private Vector3 MoveStart;
    private Vector3 MovePos;
    /// <summary>
    /// MovePos also starts at zero, equal to MoveEnd, so before any press Update takes the showing
    /// branch.
    /// </summary>
    private Vector3 MoveEnd = new Vector3(0, 0, 0);
    private int Speed;
    void Start () {
        MoveStart = NameList.transform.position;
    }

    public void NameListMoveButtonDown()
    {
        if (!NameList.activeSelf)
        {
            NameList.SetActive(true);
            MovePos = MoveEnd;
            Speed = 100;
        }
        if (NameList.activeSelf && NameList.transform.position == MoveEnd) 
        {
            MovePos = MoveStart;
            Speed = 100;
        }
    }
	void Update () {
        /// 如果要向上移动则在移动完毕后不调用SetActive
        /// 如果要向下移动则在移动完毕后要调用SetActive
        if(MovePos == MoveEnd)
        {
            if (NameList.activeSelf && NameList.transform.position != MovePos)
            {
                NameList.transform.position = Vector3.MoveTowards(NameList.transform.position, MovePos, Speed * Time.deltaTime);
            }
        }
        else
        {
            if (NameList.activeSelf && NameList.transform.position != MovePos)
            {
                NameList.transform.position = Vector3.MoveTowards(NameList.transform.position, MovePos, Speed * Time.deltaTime);
            }
            if(NameList.transform.position == MoveStart)
            {
                NameList.SetActive(false);
            }
        }

    }
}
