/*
 * Runs the title menu. Clicks right of a screen-fraction boundary toggle the three shared options,
 * and clicks in two boxes left of it pick a blank or prebuilt level. A text strip scrolls along
 * the bottom. Start turns the fractions into pixel bounds, Update compares the mouse with them and
 * sets flags, and OnGUI reads those flags.
 */
using UnityEngine;

[System.Serializable]
public class MENU_clicks : MonoBehaviour {
	private int optsleft;
	private int musictop;
	private int verttop;
	private int jumptop;
	private int optsbottom;
	private int boxleft;
	private int lblanktop;
	private int lblankbottom;
	private int ldefaulttop;
	private int ldefaultbottom;
	private int mousey;
	private bool startlev;
	private bool labelshown;
	public GUIStyle astyle;
	private string scrolltext = "  ~~~  a game for GLORIOUS TRAINWRECKS PIRATE KART V : GDCLECTRIC! [ www.glorioustrainwrecks.com ]  ~~~  by JOHN SAMPLE ( @sampledev ) [ www.sampledev.example ]  ~~~  this was only supposed to take a weekend guys it took FOUR DAYS  ~~~  i didn't even know there was a LUDUM DARE thing on too  ~~~                                     ";
	private float scrolloff;
	private int displaylength = 35;

	public virtual void Start () {
		optsleft = (int) (Screen.width * 0.63f);
		// Example at 720 pixels high: musictop is 249 and verttop is 306, so the music row covers
		// mouse y 250 to 305; the tests are strict, so boundary pixels hit nothing.
		musictop = (int) (Screen.height * 0.3472f);
		verttop = (int) (Screen.height * 0.4253f);
		jumptop = (int) (Screen.height * 0.5034f);
		optsbottom = (int) (Screen.height * 0.5729f);
		boxleft = (int) (Screen.width * 0.23f);
		lblanktop = (int) (Screen.height * 0.3159f);
		lblankbottom = (int) (Screen.height * 0.5972f);
		ldefaulttop = (int) (Screen.height * 0.625f);
		ldefaultbottom = (int) (Screen.height * 0.9062f);
	}

	public virtual void Update () {
		// Input.mousePosition counts y from the bottom; flipping it makes it count from the top,
		// like the fractions.
		mousey = (int) (Screen.height - Input.mousePosition.y);

		if (Input.mousePosition.x > optsleft) {
			if (Input.GetMouseButtonDown(0)) {
				if (mousey > musictop && mousey < verttop) {
					SceneData.OPTmusic = ! SceneData.OPTmusic;
				}

				if (mousey > verttop && mousey < jumptop) {
					SceneData.OPTrestricty = ! SceneData.OPTrestricty;
				}

				if (mousey > jumptop && mousey < optsbottom) {
					SceneData.OPTrestrictjump = ! SceneData.OPTrestrictjump;
				}
			}
		}

		if (Input.GetMouseButtonDown(0)) {
			if (Input.mousePosition.x < optsleft) {
				if (Input.mousePosition.x > boxleft) {
					if (mousey > lblanktop && mousey < lblankbottom) {
						SceneData.wantblank = true;
						startlev = true;
					}

					if (mousey > ldefaulttop && mousey < ldefaultbottom) {
						SceneData.wantblank = false;
						startlev = true;
					}
				}
			}
		} 


		// A click sets startlev, but labelshown is set only at the end of that Update, so the load
		// happens a frame later, after OnGUI has drawn LOADING.
		if (startlev && labelshown) {
			Application.LoadLevel(1);
		}

		// The text moves six characters a second, and the offset stays between displaylength and
		// the text length minus one, so the substring in OnGUI stays inside the string.
		scrolloff += Time.deltaTime * 6;
		if (scrolloff >= scrolltext.Length - 1) {
			scrolloff = displaylength;
		}
		if (scrolloff < displaylength) {
			scrolloff += displaylength;
		}
		
		if (startlev == true) {
			labelshown = true;
			scrolltext = "LOADING...";
		}
	}
	
	public virtual void OnGUI () {
		if (! startlev) {
			GUI.Label(new Rect(0 , Screen.height * 0.95f, Screen.width, 32), scrolltext.Substring(((int) scrolloff) - displaylength, displaylength), astyle);
		} else {
			GUI.Label(new Rect(0 , Screen.height * 0.95f, Screen.width, 32), "LOADING", astyle);
		}
	}
}
