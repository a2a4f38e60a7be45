/*
 * Base state machine for screens. Start, Update and FixedUpdate call the subclass hooks
 * Initialize, FSMUpdate and FSMFixedUpdate. States are registered with AddFSMState, and the first
 * one added becomes current. PerformTransition asks the current state where a transition leads and
 * switches to the registered state with that id. It also writes the id into the static crtID,
 * which other code reads through FSM.GetCrtID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FSM : MonoBehaviour
{
    /// <summary>
    /// Static, so every FSM instance shares it, and the last transition on any of them is what
    /// GetCrtID returns.
    /// </summary>
    private static FSMStateID crtID;
    public static FSMStateID GetCrtID
    {
        get { return crtID; }
        set { crtID = value; }
    }

    List<FSMState> fsmStates;

    private FSMStateID currentStateID;
    protected FSMStateID CurrentStateID { get { return currentStateID; } }

    private FSMState currentState;
    protected FSMState CurrentState { get { return currentState; } }

    private int tep;

    protected virtual void Initialize() { }
    protected virtual void FSMUpdate() { }
    protected virtual void FSMFixedUpdate() { }

    void OnDestroy()
    {
        fsmStates.Clear();
    }

    void Start()
    {
        // The list is created here, so AddFSMState can be called only from Initialize or later,
        // not from Awake.
        fsmStates = new List<FSMState>();
        Initialize();
    }

    void Update()
    {
        FSMUpdate();
    }

    void FixedUpdate()
    {
        FSMFixedUpdate();
    }

    void pro(ResponsePackage rp)
    {
        Debug.Log("is quit..............");
    }

    IEnumerator quit() //Quit
    {
        yield return new WaitForSeconds(0.1f);
    }
    public void OnApplicationQuit()
    {
        StartCoroutine(quit());
    }

    protected void AddFSMState(FSMState fsmState)
    {
        if (fsmState == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
        }

        if (fsmStates.Count == 0)
        {
            fsmStates.Add(fsmState);
            currentState = fsmState;
            currentStateID = fsmState.ID;
            return;
        }

        // States are matched by ID; a second state with an ID already present is logged and not
        // added.
        foreach (FSMState state in fsmStates)
        {
            if (state.ID == fsmState.ID)
            {
                Debug.LogError("FSM ERROR: Trying to add a state that was already inside the list" + fsmState.ID);
                return;
            }
        }

        fsmStates.Add(fsmState);

    }

    public void DeleteState(FSMStateID fsmState)
    {
        if (fsmState == FSMStateID.None)
        {
            Debug.LogError("FSM ERROR: bull id is not allowed");
            return;
        }

        foreach (FSMState state in fsmStates)
        {
            if (state.ID == fsmState)
            {
                // The return right after Remove means the enumerator is never advanced once the
                // list has changed.
                fsmStates.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: The state passed was not on the list. Impossible to delete it");
    }

    //主方法，使状态可以转换；调用后，会接收一个Transition trans作为参数，
    //每次调用此方法时，当前状态都会根据Transition trans参数查找它的map中的key值，
    //再返回此key值对应的FSMStateID实现状态转换
    public void PerformTransition(Transition trans)
    {
        if (trans == Transition.None)
        {
            Debug.LogError("FSM ERROR: Null transition is not allowed");
            return;
        }

        FSMStateID id = currentState.GetOutputState(trans);
        // The current state has no entry for this transition, so nothing changes.
        if (id == FSMStateID.None)
        {
            return;
        }

        currentStateID = id;
		crtID = id;
        // If no registered state has the new id, currentStateID and crtID still change but
        // currentState stays the old object.
        foreach (FSMState state in fsmStates)
        {
            if (state.ID == currentStateID)
            {
                currentState = state;
                break;
            }
        }
    }
}
