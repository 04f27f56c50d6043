/*
 * Builds a vertically scrollable list of achievement presentations and shows the summed score of
 * opened achievements. Start sets the score text first, then instantiates one presentation prefab
 * per AchievementInfo as a child of this object. Update scrolls this object, and so the whole
 * list, with single-finger drags, and Escape loads the map scene. The static UpdateAchievement
 * records a completion in PlayerPrefs for other code.
 */
using UnityEngine;

/// <summary>
/// Manages presentation of achievements
/// </summary>
[System.Serializable]
public class AchievementsManager : MonoBehaviour {
	public static string MAP_LEVEL_NAME = "Map";
	public static string TOTAL_SCORE_CHILD = "TotalScore";
	public static string TOTAL_SCORE_PREFIX = "";
	public Transform achievementPresentation;
	public AchievementInfo[] achievements;
	
	private Vector2 yBounds = Vector2.zero;
	
	public virtual void  Awake () {
		UIGlobals.resetState();
	}
	
	public virtual void  Start () {
		setTotalScore();
		drawAchievements();
	}
	
	public virtual void  Update () {
		listenKeyboard();
		scrollAchievements();
	}
	
	private void  drawAchievements (){
		int length = achievements.Length;
		// The upper scroll bound grows 110 units per row beyond the second. For example, 5 rows
		// give 5 + 110 * 3 = 335, while 0 to 3 rows all give 115 because of the Max with 1.
		yBounds = new Vector2(0, 0 - (-5 - (110 * Mathf.Max(length - 2, 1))));
		for (var i = 0; i < length; i ++){
			// Rows are spaced 110 units apart going down from y = -5, and parenting them to this
			// object makes them move with the scroll.
			Transform achievementPres = Instantiate(achievementPresentation, new Vector3(-170.5f, -5 - 110.0f * i, 10.0f), Quaternion.identity) as Transform;
			achievementPres.parent = this.transform;
			var info = achievementPres.GetComponent(typeof(AchievementPresentation)) as AchievementPresentation;
			if (info)
				info.achievement = achievements[i];
			else
				Debug.Log("Presentation for achievement is not available.");
		}
	}
	
	private void  scrollAchievements (){
		// Receive input
		var displacement = Vector3.zero;
		if (Input.touchCount == 1 && !UIGlobals.guiTouch && !UIGlobals.blockUI){
			var touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved){
				var delta = touch.deltaPosition;
				// Converting both the delta and the screen origin and then subtracting removes the
				// camera position, which leaves only the drag length in world units.
				var deltaWorld = Camera.main.ScreenToWorldPoint(new Vector3(delta.x, delta.y, 0));
				var worldOrigin = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
				displacement.x = deltaWorld.x - worldOrigin.x;
				displacement.y = deltaWorld.y - worldOrigin.y;
			}
		}
		// Apply input scales
		var position = transform.position;
		position.y += displacement.y;
		transform.position = position;
		// The position is moved first and then clamped to y between 0 and the bound computed in
		// drawAchievements.
		if (transform.position.y < yBounds.x){
			position.y = yBounds.x;
			transform.position = position;
		} else if (transform.position.y > yBounds.y){
			position.y = yBounds.y;
			transform.position = position;
		}
	}
	
	private void  listenKeyboard (){
		if (Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(MAP_LEVEL_NAME);
		}
	}
	
	public static  void  UpdateAchievement ( string id ,   int perc ,   bool flag  ){
		if (AchievementBase.COMPLETE_PERC <= perc){
			PlayerPrefs.SetInt(AchievementInfo.ACHIEVEMENT_PREFIX + id, 1);
		}
	}
	
	private int  countTotalScore () {
		int total = 0;
		int counter = achievements.Length;
		for (var i = 0; i < counter; i ++)
			if (achievements[i].isOpened())
				total += achievements[i].score;
		return total;
	}
	
	private void  setTotalScore () {
		var total = countTotalScore();
		foreach (Transform child in this.transform){
			if (child.name == TOTAL_SCORE_CHILD){
				var txtMesh = child.GetComponent(typeof(TextMesh)) as TextMesh;
				if (null != txtMesh){
					txtMesh.text = TOTAL_SCORE_PREFIX + total;
					// Detaching the score text keeps it fixed while the list scrolls. Start runs
					// this before drawAchievements, so the presentations are not yet among the
					// children searched.
					child.parent = null;
				}
			}
		}
	}
}
