/*
 * Runs a scrollable 100-entry question list. Start fills each entry from its PlayerPrefs progress
 * and hooks the entries with id 77 and 99 to ButtonClick. Init plays the intro tweens and then
 * enables input. ButtonClick uses lockOpration to handle one click at a time. Id 0 returns to the
 * main menu, while clicks on 77 and 99 are tracked by CheckQuestButtonState and ItemCheck, which
 * grant item 7 once both have been clicked. SetQuestions is a context-menu tool that rebuilds the
 * list.
 */
using UnityEngine;
using System.Collections;

public class QList : MonoBehaviour {
    public BoxCollider dragger;
    public TweenPosition[] title = new TweenPosition[3];
    public TweenScale[] scale = new TweenScale[6];
    public UISprite[] buttons;
    public AudioClip[] sound;
    public QListChild[] child;
    public UIAnchor[] anchors;
    public UIScrollView scrollView;
    public Color[] col = new Color[3];
    /// <summary>
    /// Starts true so clicks are ignored until Init ends; ButtonClick sets it per click, and the
    /// early exits and ItemCheck clear it, while the id 0 path leaves it set.
    /// </summary>
    public bool lockOpration = true;
    
    /// <summary>
    /// Set in Init only when SickGame.ReadyGetItem(7) is true; without it, clicks on ids 77 and 99
    /// are dropped.
    /// </summary>
    private bool canTriggerButton = false;
    /// <summary>
    /// Each flag records that its special entry was clicked, so a second click on the same entry is
    /// ignored.
    /// </summary>
    private bool click77 = false;
    private bool click99 = false;

    // Use this for initialization
    void Start () {
        QuestionAnswerText data = new QuestionAnswerText();

        if(null != scrollView){
        	scrollView.ResetPosition();
        }
        for(int i=0; i<child.Length; i++){
        	//チェック1
        	if (child[i].id == 77 || child[i].id == 99) {
                int kind = child[i].id;
                // Copying the id into kind gives each lambda its own value rather than reading
                // child[i] through the shared loop variable later.
                UIEventListener.Get(child[i].go).onClick = (GameObject go) => { SendMessage("ButtonClick", kind, SendMessageOptions.DontRequireReceiver); };
        	}
        	//問題集チェック
        	int nCheck = PlayerPrefs.GetInt("Sick_Question"+i);
        	if(nCheck <= 0){ continue; }
        	// The question string must split into at least four ':' fields, because field 3
        	// becomes the description.
        	string[] text = data.questions[i].Split (':');
        	child[i].pannel.spriteName = "background";
        	child[i].discription.text = text[3];
        	// Progress of 3 or more uses col[0], and 1 or 2 uses col[1]; the star sprite name
        	// carries the count, e.g. 2 gives "star2".
        	if(nCheck >= 3){ child[i].pannel.color = col[0]; }
        	else{ child[i].pannel.color = col[1]; }
        	child[i].star.spriteName = "star"+nCheck;
        }

        foreach(TweenScale tw in scale){
        	// Flattening Y to 0 hides the entries until Init plays each TweenScale forward.
        	tw.gameObject.transform.localScale = new Vector3(1f, 0f, 1f);
        }
	}
    
    void SetCamera(Camera cam){
        foreach(UIAnchor anchor in anchors){
            anchor.uiCamera = cam;
            anchor.enabled = true;
        }
    }
	
    IEnumerator Init(){
	    if(SickGame.ReadyGetItem (7)){ canTriggerButton = true; }

		GetComponent<AudioSource>().PlayOneShot(sound[0]);
		title[0].gameObject.SetActive(true);
		yield return new WaitForSeconds(title[0].duration);
		GetComponent<AudioSource>().PlayOneShot(sound[0]);
		title[1].gameObject.SetActive(true);
		yield return new WaitForSeconds(title[1].duration);
		// Each scale tween starts 0.1 s after the previous one, so six entries take about 0.6 s.
		foreach(TweenScale tw in scale){
			GetComponent<AudioSource>().PlayOneShot(sound[0]);
			tw.PlayForward();
			yield return new WaitForSeconds(0.1f);
		}
		GetComponent<AudioSource>().PlayOneShot(sound[0]);
		title[2].gameObject.SetActive(true);
		yield return new WaitForSeconds(title[2].duration);
		// Dragging and entry colliders are enabled only after the intro, so input can't interrupt
		// it.
		dragger.enabled = true;
		for (int i=0; i<child.Length; i++) {
			if(null!=child[i].pannel.gameObject.GetComponent<Collider>()){
				child[i].pannel.gameObject.GetComponent<Collider>().enabled = true;
			}
		}
		yield return new WaitForSeconds(0.3f);
		lockOpration = false;
	}

    /// <summary>
    /// Maps a click id to a buttons index: 77 gives 1, 99 gives 2, and anything else, including 0,
    /// gives 0.
    /// </summary>
    int IdToButtonIndex(int id){
        switch(id){
            case 77: return 1;
            case 99: return 2;
            default: return 0;
        }
    }

    IEnumerator ButtonClick(int id){
        if(lockOpration){ yield break; }
        lockOpration = true;
        if(id == 0){
            GetComponent<AudioSource>().PlayOneShot(sound[1]);
        }else{
            if(!canTriggerButton){
                lockOpration = false;
                yield break;
            }
            // Returns the sound index: 2 for the first of the pair, 3 when the other was already
            // clicked, and -1 for a repeat. For example, clicking 99 and then 77 plays sound 2 and
            // then sound 3.
            int soundId = CheckQuestButtonState(id);
            if(soundId == -1){
                lockOpration = false;
                yield break;
            }
            GetComponent<AudioSource>().PlayOneShot(sound[soundId]);
        }
        int idx = IdToButtonIndex(id);
        // The sprite turns gray for 0.2 s and then gets its saved color back.
        if(buttons != null && idx < buttons.Length){
            Color tmpColor = buttons[idx].color;
            buttons[idx].color = Color.gray;
            yield return new WaitForSeconds(0.2f);
            buttons[idx].color = tmpColor;
        }
        switch(id){
            case 0:
                MenuManager manager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
                if(null != manager){ manager.SendMessage("BackMainMenu"); }
                break;
            case 77:
            case 99:
                // ItemCheck clears lockOpration, which ends the click for ids 77 and 99.
                ItemCheck(id);
                break;
        }
    }

    int CheckQuestButtonState(int id){
        switch(id){
            case 77:
                if(click77){ return -1; }
                click77 = true;
                return click99 ? 3 : 2;
            case 99:
                if(click99){ return -1; }
                click99 = true;
                return click77 ? 3 : 2;
            default:
                return -1;
        }
    }

    void ItemCheck(int id){
        if(id == 77){ click77 = true; }
        if(id == 99){ click99 = true; }
        if(click77 && click99 && SickGame.ReadyGetItem(7)){
            SickGame.GetItem(7);
        }
        lockOpration = false;
    }

    /// for debug
    [ContextMenu("SetQuestionList")]
    void SetQuestions(){
        // Keeps child[0].go as the template, destroys the other entry objects and rebuilds exactly
        // 100 entries.
        int childNumber = child.Length;
        for(int i=1; i<childNumber; i++){
            if(child[i].go){ DestroyImmediate( child[i].go ); }
        }
        GameObject questPrefab = child[0].go;

        int number = 100;
        child = new QListChild[number];
        for(int i=0; i<number; i++){
            child[i] = new QListChild();
            GameObject clone = questPrefab;
            // Index 0 reuses the template object itself; every later entry is a clone.
            if(i>0){ clone = Instantiate(questPrefab) as GameObject; }
            // Names are zero-padded, e.g. i = 6 gives "Ques_007"; the panel is the child sprite
            // whose name equals this name.
            clone.name = "Ques_" + (i+1).ToString().PadLeft(3, '0');
            
            UISprite[] sprites = clone.GetComponentsInChildren<UISprite>();
            foreach(UISprite sp in sprites){
                if(sp.name=="star"){
                    child[i].star = sp;
                }
                if(sp.name==clone.name){
                    child[i].pannel = sp;
                }
            }
            UILabel[] labels = clone.GetComponentsInChildren<UILabel>();
            foreach(UILabel lb in labels){
                if(lb.name=="discription"){ 
                    child[i].discription = lb;
                }
                if(lb.name=="number"){ 
                    lb.text = (i+1).ToString().PadLeft(3, '0');
                }
            }
            child[i].go = clone;
            if(i>0){
                clone.transform.parent = questPrefab.transform.parent;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localScale = Vector3.one;
            }
            child[i].id = i+1;
            
            // The first six entries keep TweenScale and fill scale[0..5]. Later entries lose it,
            // and of those only indices 76 and 98 (ids 77 and 99) get a collider, while the rest
            // lose UIDragScrollView.
            if(i<6){ scale[i] = child[i].go.GetComponent<TweenScale>(); }
            else{
                DestroyImmediate(child[i].go.GetComponent<TweenScale>());
                if(i==76 || i==98){
                    NGUITools.AddWidgetCollider(child[i].go) ;
                }else{
                    DestroyImmediate(child[i].go.GetComponent<UIDragScrollView>());
                }
            }
        }

        // These slots match IdToButtonIndex, so clicks on 77 and 99 flash these sprites.
        buttons[1] = child[76].go.GetComponent<UISprite>();
        buttons[2] = child[98].go.GetComponent<UISprite>();

        UIGrid[] grids = GetComponentsInChildren<UIGrid>();
        foreach(UIGrid grid in grids){
            if(grid.name=="QuesGrid"){
                grid.Reposition();
                break;
            }
        }
        
        UIGrid panel = dragger.GetComponent<UIGrid>();
        // The cast applies to cellHeight before multiplying by 100; a cell height of 120 gives
        // 12000 and a center y of ceil(-6000 + 60) = -5940.
        int pannelHeight = (int)panel.cellHeight *100;
        UIWidget colliderRect = dragger.GetComponent<UIWidget>();
        colliderRect.height = pannelHeight;
        dragger.size = new Vector3(dragger.size.x, pannelHeight, dragger.size.z);
        dragger.center = new Vector3(dragger.center.x, Mathf.CeilToInt(pannelHeight * -0.5f +60f), dragger.center.z);
    }
}

[System.Serializable]
public class QListChild{
    public UILabel discription;
    public UISprite pannel;
    public UISprite star;
    public GameObject go;
    public int id;
}
