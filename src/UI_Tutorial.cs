/*
 * Shows and hides the tutorial prompts under this object as named messages arrive from the message
 * center. Start hides every prompt and registers; InfoUpdate shows the prompt named by the
 * message, or hides those a hide message lists. Update counts down mTimers and hides each prompt
 * when its seconds run out; only prompts shown with a float payload have a timer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HUD: the tutorial prompts that TutorialManager posts. Each prompt is a child named after the message
/// that shows it; it stays for the seconds the message carries, or, when it carries none, until its
/// hide message.
/// </summary>
public class UI_Tutorial : MonoBehaviour, IObserver
{
    //hide message -> the prompts it hides
    private static readonly Dictionary<string, string[]> HIDE_MSGS = new Dictionary<string, string[]>
    {
        { TutorialManager.MSG_HIDE_JUMP_RAIL, new string[] { TutorialManager.MSG_SHOW_JUMP_RAIL } },
        { TutorialManager.MSG_HIDE_BALANCE, new string[] { TutorialManager.MSG_SHOW_BALANCE } },
        { TutorialManager.MSG_HIDE_JUMP_FROM_SLOP, new string[] { TutorialManager.MSG_SHOW_JUMP_SLOP } },
        { TutorialManager.MSG_HIDE_IN_AIR_ACTION, new string[] { TutorialManager.MSG_SHOW_SPIN, TutorialManager.MSG_SHOW_INAIR_ACTION, TutorialManager.MSG_SHOW_INAIR_SPIN_ACTION } },
    };

    private ObjMsgCenter msgCenter;
    private Dictionary<GameObject, float> mTimers = new Dictionary<GameObject, float>();

    void Start()
    {
        foreach (Transform _prompt in transform)
        {
            _prompt.gameObject.SetActive(false);
        }
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    void Update()
    {
        // Iterates over a copy of the keys, because changing or removing entries while enumerating
        // the dictionary itself would throw.
        foreach (GameObject _prompt in new List<GameObject>(mTimers.Keys))
        {
            mTimers[_prompt] -= Time.deltaTime;
            // A payload of 0 or less hides the prompt on the next frame.
            if (mTimers[_prompt] <= 0f)
            {
                mTimers.Remove(_prompt);
                _prompt.SetActive(false);
            }
        }
    }

    public void InfoUpdate(object data, string msgName)
    {
        Transform _prompt = transform.Find(msgName);
        if (_prompt != null)
        {
            _prompt.gameObject.SetActive(true);
            // Clears any earlier countdown: a prompt shown for 3 seconds and shown again after 1
            // with no payload would otherwise still vanish 2 seconds later.
            mTimers.Remove(_prompt.gameObject);
            if (data is float)
            {
                mTimers[_prompt.gameObject] = (float)data;
            }
            return;
        }

        string[] _hide;
        if (HIDE_MSGS.TryGetValue(msgName, out _hide))
        {
            foreach (string _name in _hide)
            {
                Transform _shown = transform.Find(_name);
                if (_shown != null)
                {
                    mTimers.Remove(_shown.gameObject);
                    _shown.gameObject.SetActive(false);
                }
            }
        }
    }

    void OnDestroy()
    {
        // msgCenter is still null if the object is destroyed before Start runs.
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }
}
