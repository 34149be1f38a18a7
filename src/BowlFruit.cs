/*
 * Runs the fruit-into-bowl step for a draggable item held by its parent. After a one-second delay,
 * its colliders are switched on. When it touches a "bowl" collider, a fixed chain of Invoke calls
 * starts. Timed from contact: Resetbowl at 0.7 s, the fruit's second tween at 1.0 s, the swap to
 * FruitInBowl with the tilt reversed at 1.4 s, the move to placment2 at 2.1 s, the return tween
 * with shine particles at 2.8 s, and hiding the parent plus the ActiveNextITem message at 3.5 s.
 */
using UnityEngine;

public class BowlFruit : MonoBehaviour {

    private bool isToolDone;
	void Start () {
        isToolDone = false;
        Invoke("ActiveToolController", 1f);
	}     
  

    public void OnParentPress(GameObject gesture)
    {
        gesture.gameObject.SetActive(false);
    }
    public void OnParentRelease(GameObject gesture)
    {
        if (!isToolDone)
        {
           Singleton<SoundManager>.Instance.StopInGameLoop();
            gesture.gameObject.SetActive(true);
        }
    }
    public GameObject palcement;
    public GameObject FruitInBowl, fruit;
    public GameObject placment2;
    private void ActiveToolController()
    {

        transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

	void OnTriggerEnter(Collider col)
    {
       
        if (col.gameObject.tag == "bowl")
        {
            
            transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
            transform.parent.gameObject.GetComponent<UIDragObject>().enabled = false;

            TweenPosition.Begin(transform.parent.gameObject, .7f, palcement.transform.position, true);


            transform.parent.gameObject.GetComponent<TweenRotation>().PlayForward();
            Invoke("Resetbowl", 0.7f);

        }
    }

    private void Resetbowl()
    {



        Invoke("ActiveBowlFruit", .7f);
        Invoke("PlayOtherTween", .3f);
        
    }
    private void PlayOtherTween()
    {
        // fruit needs at least two TweenPosition components, and the parent needs them too for
        // SendBowlBack.
        fruit.gameObject.GetComponents<TweenPosition>()[1].PlayForward();
    }
    private void ActiveBowlFruit()
    {
        FruitInBowl.SetActive(true);
        fruit.SetActive(false);
        transform.parent.gameObject.GetComponent<TweenRotation>().PlayReverse();
        Invoke("ActiveToolControler",.7f);
    }
    private void ActiveToolControler()
    {
        TweenPosition.Begin(transform.parent.gameObject, .7f, placment2.transform.position, true);
        Invoke("SendBowlBack", .7f);
    }

    private void SendBowlBack()
    {
        transform.parent.gameObject.GetComponents<TweenPosition>()[1].PlayReverse();
      
        EmitShineParticles.Instance.EmitTheParticles();
        Invoke("DeactiveItem", .7f);            
    }
    private void DeactiveItem()
    {
        transform.parent.gameObject.SetActive(false);
        SendMessageUpwards("ActiveNextITem");
    }


    // Update is called once per frame
	void Update () {
	    
	}
}
