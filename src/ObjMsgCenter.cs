using UnityEngine;
using System.Collections.Generic;

public class ObjMsgCenter 
{

    public System.Object  msg;

    private List<IObserver>   _observers = new List<IObserver>();

    private static ObjMsgCenter sInstance = null;
    
    public ObjMsgCenter()
    {
        
    }
    
    public static ObjMsgCenter instance
    {
        get{
            if(sInstance == null)
                sInstance = new ObjMsgCenter();
            return sInstance;
        }
    }
    
    /// <summary>
    /// Duplicates are not checked, so registering the same observer twice makes it receive every
    /// message twice.
    /// </summary>
    public void Registe(IObserver observer)
    {
        
        if(_observers == null)
            _observers = new List<IObserver>();
        
        _observers.Add(observer); 
    }
    
    public void UnRegiste(IObserver observer)
    {    
        if(_observers != null)
            _observers.Remove(observer);
    }
    
    /// <summary>
    /// After this, Notify logs an error and drops messages until Registe recreates the list.
    /// </summary>
    public void UnRegisteAll()
    {
        _observers = null;
    }
    
    public void Notify(string _msgName,object _data)
    {
        if(_observers == null){
            Debug.LogError("---_observers--null!!!!-----");
            return;
        }
        // Iterates by index over the live list, so an observer unregistering itself inside
        // InfoUpdate shifts later entries and one may be skipped.
        // An observer may also UnRegisteAll inside InfoUpdate (a scene change); the rest then get nothing.
        for(int i = 0; _observers != null && i < _observers.Count; i++)
            _observers[i].InfoUpdate(_data,_msgName);
    }
}
