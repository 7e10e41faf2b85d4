/*
 * Scene helper for placing marker objects. A right mouse drag orbits the camera around a pivot,
 * the wheel moves it along its view, WASD moves the pivot, and a left click raycasts into the
 * scene to drop a copy of the selected marker. The OnGUI buttons along the top choose the marker
 * prefab and its PointType, and SetPoint dispatches on that type. For each type except Medical,
 * the first copy placed becomes the group parent and later copies are numbered children, with one
 * counter per type.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public GameObject  TopObj,FreeObj,HideObj,BombBreakObj,PlayerPosObj,MedicalObj;
    private GameObject CurrentObj,FreeParent,HideParent,TopParent,BombBreakParent,PlayerPosParent;
    public bool isDrag;
    private float rotationY;
    /// <summary>
    /// Status label shown after the button row; each button replaces it.
    /// </summary>
    private string currentName= "请选择设置点类型";
    public float sensitivityR ,sensitivityP;
    public float moveSpeed;
    // Start is called before the first frame update
    void Start()
    {
       
        // Starts the pitch from the camera's current local X angle so the first drag does not snap
        // the view.
        rotationY = -transform.localEulerAngles.x;
        
    }
     /// <summary>
     /// Pivot that carries the yaw while the camera under it carries the pitch.
     /// </summary>
     public Transform p;
    // Update is called once per frame
    PointType type;
    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {  
            // On a right press the camera is detached and the pivot moves to its position. In the
            // same frame the drag branch re-parents the camera under p, so yaw then turns around
            // the camera's own spot.
            isDrag=true;
            transform.parent=null;
           p.transform.position=transform.position;
        }
        if (Input.GetMouseButtonUp(1))
        {
            
            isDrag=false;
        }
        if (isDrag)
        {
            if(transform.parent==null){
                transform.parent=p;
            }
         // Mouse X adds yaw to the parent only and Mouse Y adds pitch to the camera only, which
         // keeps the view free of roll.
         float y=transform.parent.localEulerAngles.y;
         y+=Input.GetAxis("Mouse X") * sensitivityR;
            transform.parent.localEulerAngles = new Vector3(0,y, 0);
            rotationY += Input.GetAxis("Mouse Y") * sensitivityR;
            transform.localEulerAngles = new Vector3(-rotationY, 0, 0);
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            // Time.deltaTime scales each wheel step by frame time.
            transform.Translate(-Vector3.forward * Time.deltaTime * sensitivityP);
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * sensitivityP);
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Click filters out presses over the button strip before any marker is placed; the hit
            // point is raised 0.25 units above the surface.
            if (Physics.Raycast(ray, out hit) && Click(Input.mousePosition))
            {
                SetPoint(hit.point + new Vector3(0, 0.25f, 0));
            }
        }
        // Movement uses the parent's frame, which holds only yaw, so W and S stay level along the
        // horizontal view direction.
        if (Input.GetKey(KeyCode.W))
        {
            transform.parent.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.parent.Translate(-Vector3.forward * Time.deltaTime * moveSpeed);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.parent.Translate(-Vector3.right* Time.deltaTime * moveSpeed);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.parent.Translate(Vector3.right* Time.deltaTime * moveSpeed);
        }
    }
    private void OnGUI()
    {
        // Each button is 100 pixels wide in the top row. Selecting one sets the prefab, the type
        // passed to SetPoint and the status label.
        if (GUI.Button(new Rect(0, 0, 100, 60), "设置Free点"))
        {
            CurrentObj = FreeObj;
            type = PointType.Free;
            currentName = "当前设置Free点";
        }
        if (GUI.Button(new Rect(100, 0, 100, 60), "设置Hide点"))
        {
            CurrentObj = HideObj;
            type = PointType.Hide;
            currentName = "当前设置Hide点";
        }
        if (GUI.Button(new Rect(200, 0, 100, 60), "设置Top"))
        {
            CurrentObj = TopObj;
            type = PointType.Top;
            currentName = "当前设置Top点";
        }
          if (GUI.Button(new Rect(300, 0, 100, 60), "设置BombBreak"))
        {
            CurrentObj = BombBreakObj;
            type = PointType.BombBreak;
            currentName = "当前设置BombBreak点";
        }
         if (GUI.Button(new Rect(400, 0, 100, 60), "设置PlayerPos"))
        {
            CurrentObj = PlayerPosObj;
            type = PointType.PlayerPos;
            currentName = "当前设置PlayerPos点";
        }
          if (GUI.Button(new Rect(500, 0, 100, 60), "设置Medical"))
        {
            CurrentObj = MedicalObj;
            type = PointType.Medical;
            currentName = "当前设置Medical点";
        }
        GUI.Label(new Rect(600, 0, 100, 60), currentName);
    }
    private void SetPoint(Vector3 pos)
    {
        // Clicks made before any type button was pressed do nothing.
        if (CurrentObj == null)
        {
            return;
        }
        switch (type)
        {
            case PointType.Free:
                SetFreePoint(pos);
                break;
            case PointType.Hide:
                SetHidePoint(pos);
                break;
            case PointType.Top:
                SetTopPoint(pos);
                break;
            case PointType.BombBreak:
                SetBombBreak(pos);
                break;
             case PointType.PlayerPos:
                SetPlayerPos(pos);
                break;
            case PointType.Medical:
                SetMedical(pos);
                break;
        }
    }
    /// <summary>
    /// Per-type child counters for the Free, Hide, Top, BombBreak and PlayerPos names.
    /// </summary>
    int f, h,t,g,pp;
    private void SetFreePoint(Vector3 pos)
    {
        GameObject obj = Instantiate(CurrentObj);
        // The first Free point becomes the group parent named FreePoint; later ones become
        // children named Way0, Way1 and so on. Position is set after parenting, so it is a world
        // position.
        if (FreeParent == null)
        {
            obj.name = "FreePoint";
            FreeParent = obj;
        }
        else
        {
            obj.transform.parent =FreeParent.transform;
            obj.name = "Way" + f;
            f++;
        }
        obj.transform.position = pos;
    }
    private void SetHidePoint(Vector3 pos)
    {
        GameObject obj = Instantiate(CurrentObj);
        if (HideParent == null)
        {
            obj.name = "HidePoint";
            HideParent = obj;
        }
        else
        {
            obj.transform.parent = HideParent.transform;
            obj.name = "GHidePoint" + h;
            h++;
        }
        obj.transform.position = pos;
    }
     private void SetBombBreak(Vector3 pos)
    {
        GameObject obj = Instantiate(CurrentObj);
        if (BombBreakParent == null)
        {
            obj.name = "BombBreak";
            BombBreakParent = obj;
        }
        else
        {
            obj.transform.parent = BombBreakParent.transform;
            obj.name = "BombBreak" + g;
            g++;
        }
        obj.transform.position = pos;
    }
     private void SetTopPoint(Vector3 pos)
    {
        GameObject obj = Instantiate(CurrentObj);
        if (TopParent == null)
        {
            obj.name = "TopPoint";
            TopParent = obj;
        }
        else
        {
            obj.transform.parent = TopParent.transform;
            obj.name = "Toppoint" + t;
            t++;
        }
        obj.transform.position = pos;
    }
    private void SetPlayerPos(Vector3 pos)
    {
        GameObject obj = Instantiate(CurrentObj);
        if (PlayerPosParent == null)
        {
            obj.name = "PlayerPos0";
            PlayerPosParent = obj;
        }
        else
        {
            obj.transform.parent = PlayerPosParent.transform;
            // Children are numbered from 1 because the group parent itself is PlayerPos0, so the
            // names run PlayerPos0, PlayerPos1, PlayerPos2.
            obj.name = "PlayerPos" + (pp+1);
            pp++;
        }
        obj.transform.position = pos;
    }
    private void SetMedical(Vector3 pos)
    {
        // Medical markers are not grouped, and every copy gets the same name.
        GameObject obj = Instantiate(CurrentObj);      
            obj.name = "Medical";
       obj.transform.position = pos;
    }
    private  bool Click(Vector3 mousePosition)
    {
        // Mouse positions start at the bottom left while GUI rects start at the top left, so y
        // above Screen.height - 60 is the 60-pixel button row, and x under 600 covers the six
        // buttons.
        if (mousePosition.x < 600 && mousePosition.y > Screen.height - 60)
        {
            return false;
        }
        return true; 
    } 
}
