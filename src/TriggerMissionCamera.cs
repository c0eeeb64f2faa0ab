/*
 * Acts as a brief photo snapshot: once enabled, the trigger collects objects tagged cat for 0.2
 * seconds. It then deactivates and posts a took-photo mission event for each collected cat, based
 * on that cat's state. Re-enabling the object starts a fresh window.
 */
using UnityEngine;
using System.Collections.Generic;


public class TriggerMissionCamera : MonoBehaviour {
    List<GameObject> touchedCats = new List<GameObject>();	

    
   /// <summary>
   /// A cat posts one event for Sleep, Eating, Chase, Starving or Talk and none for other states,
   /// plus a GiantCats event when underBigEffect is set, so one cat can yield two events. Clearing
   /// the list lets the next snapshot start empty.
   /// </summary>
   private void ListTrigger()
   {
       for(int i = 0 ;i < touchedCats.Count ;i  ++)
       {
            if(touchedCats[i].tag == "cat"){
                MeowBehaviour meow =  touchedCats[i].GetComponent<MeowBehaviour>() ;
                switch (meow.meowState)
                {
                    case MeowState.Sleep:
                        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.SleepingCat);
                        break;
                    case MeowState.Eating:
                        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.EattingCat);
                        break;
                    case MeowState.Chase:
                        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.ChasingCat);
                        break;
                    case MeowState.Starving:
                        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.hungryCat);
                        break;
                    case MeowState.Talk:
                        EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.TalkingCat);
                        break;
                }
                if (meow.underBigEffect)
                {
                    EventDispatcher.Instance.PostEvent(EventID.OnTookPhoto, MissionValue.TookPhotoType.GiantCats);
                }
                
            }
       
       }
       touchedCats.Clear();
   }

   void OnEnable()
   {
       Invoke("Disable", 0.2f);
   }
   void Disable()
   {
       // Deactivating before posting ends the collection window.
       gameObject.SetActive(false);
       ListTrigger();
   }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (gameObject.activeSelf)
        {
            if (col.gameObject.tag == "cat")
            {
                touchedCats.Add(col.gameObject);
            }
        }
    }
}
