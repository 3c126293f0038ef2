/*
 * In-run HUD that shows score and gem count. The labels are filled from the managers on Show and
 * kept current by static events between Start and OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDView : BaseView
{
	public Text scoreText;
	public Text coinsText;
	
	static HUDView _instance;
	
	public static HUDView Instance { get { return _instance; } }

	void Awake()
	{
		// Each Awake overwrites the static reference, so Instance is the most recently awoken
		// HUDView.
		_instance = this;
	}

	#region Unity/Mono Functions

	void Start()
	{
		ScoreManager.OnScoreChange += UpdateScore;
		GemManager.OnGemsChange += UpdateGems;
	}

	void OnDestroy()
	{
		ScoreManager.OnScoreChange -= UpdateScore;
		GemManager.OnGemsChange -= UpdateGems;
	}

	#endregion

	#region Initialization

	public override void Show()
	{
		UpdateScore(ScoreManager.Instance.GameScore);
		UpdateGems(GemManager.Instance.Gems);
		base.Show ();
	}

	#endregion

	#region Event Callbacks

	void UpdateScore (int score)
	{
		scoreText.text = score.ToString();
	}

	void UpdateGems (int coins)
	{
		coinsText.text = coins.ToString();
	}
	#endregion

}
