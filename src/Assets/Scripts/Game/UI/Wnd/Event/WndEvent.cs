/*
 * Hosts the event panels. OnOpen pauses game time, loads the event data, hides every panel and
 * initializes the one chosen by type. Close restores time scale and sets the mode state to
 * MissionStart.
 */
using System;
using UnityEngine;

public class WndEvent : MonoBehaviour
{
    public EventBase[] EventPanels;
    private EventBase curEventPanel;

    void Start()
    {

    }

    public void OnOpen(int eventId)
    {
        gameObject.SetActive(true);
        Time.timeScale = 0;
        GameEventData dt = BaseRefDataSingleton<RefGameEventList, GameEventData>.Instance.Get(eventId);
        // An unknown id returns with the window active and timeScale still 0.
        if (dt == null)
        {
            return;
        }
        for (int i = 0, count = EventPanels.Length; i < count; i++)
        {
            EventPanels[i].gameObject.SetActive(false);
        }

        // Type is 1-based: type 1 selects EventPanels[0].
        curEventPanel = EventPanels[dt.Type - 1];
        curEventPanel.Init(this, dt);
    }

    public virtual void Close()
    {
        GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionStart);
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        curEventPanel.Refresh();
    }
}
