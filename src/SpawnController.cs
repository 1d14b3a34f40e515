/*
 * Acts as a persistent registry through which scene objects find one another's controllers. Awake
 * keeps this object across scene loads, stores it as the static instance and instantiates the
 * PersistentController resource. Each controller passes itself to the matching Register overload,
 * which overwrites the field with no check. Other scripts then read the controllers through the
 * properties, so reads in Start see objects registered in Awake. Only Player and GuiController
 * have UnRegister. After a scene load, fields still pointing at destroyed objects compare equal to
 * null in Unity until those controllers register again.
 */
using UnityEngine;

public class SpawnController : MonoBehaviour {
	/// <summary>
	/// Null until a SpawnController's Awake runs; each later Awake overwrites it with the newest
	/// instance.
	/// </summary>
	private static SpawnController thisSpawnController = null;
	
	private Player playerObject = null;
	private ScoreController scoreControllerObject = null;
	private GuiController guiControllerObject = null;
	private AudioController audioControllerObject = null;
	private CheckpointController checkpointControllerObject = null;
	private BackgroundController backgroundControllerObject = null;
	private LevelContainer levelContainerObject = null;
	private RadarController radarControllerObject = null;
	private SubMenuGameOver subMenuGameOverObject = null;
	private InputGyroController inputGyroControllerObject = null;
	private InputJoystickController inputJoystickControllerObject = null;
	private InputMetaController inputMetaControllerObject = null;

	// Instantiate SpawnController
	void Awake () {
		// Survives Application.LoadLevel, so registrations from the previous scene stay in the
		// fields below.
		DontDestroyOnLoad(gameObject);
		thisSpawnController = this;
		loadPersistenController();
	}
	private void loadPersistenController(){
		Object persistenObject = Resources.Load("PersistentController");
		Instantiate(persistenObject);
	}
	// Start Method Register for all registering Objects when instantiated in a level

	internal void Register(Player _playerObject){
		this.playerObject = _playerObject;
	}

	internal void Register(ScoreController _scoreController){
		this.scoreControllerObject = _scoreController;
	}
	
	internal void Register(GuiController _guiController){
		this.guiControllerObject = _guiController;
	}
	internal void Register(AudioController _audioControllerObject){
		this.audioControllerObject = _audioControllerObject;
	}
	internal void Register(CheckpointController _checkpointControllerObject){
		this.checkpointControllerObject = _checkpointControllerObject;
	}

	internal void Register(BackgroundController _backgroundControllerObject){
		this.backgroundControllerObject = _backgroundControllerObject;
	}
	internal void Register(LevelContainer _levelContainerObject){
		this.levelContainerObject = _levelContainerObject;
	}

	internal void Register(RadarController _radarControllerObject){
		this.radarControllerObject = _radarControllerObject;
	}

	internal void Register(SubMenuGameOver _subMenuGameOverObject){
		this.subMenuGameOverObject = _subMenuGameOverObject;
	}
	internal void Register(InputGyroController _inputGyroControllerObject){
		this.inputGyroControllerObject = _inputGyroControllerObject;
	}
	internal void Register(InputJoystickController _inputJoystickController){	 
		this.inputJoystickControllerObject = _inputJoystickController;
	}
	internal void Register(InputMetaController _inputMetaController){	 
		this.inputMetaControllerObject = _inputMetaController;
	}

	// For Objects that are destroyed
	// Called in OnDestroy()
	
	internal void UnRegister(Player _playerObject){
		// Clears the field only when the caller is the stored Player, so a newer Player registered
		// before the old one's OnDestroy stays in place.
		if(this.playerObject == _playerObject){
			this.playerObject = null;
		}
	}
	internal void UnRegister(GuiController _guiObject){
		if(this.guiControllerObject == _guiObject){
			this.guiControllerObject = null;
		}
	}

	
	public Player PlayerObject{
		get{
			return playerObject;
		}
	}
	public ScoreController ScoreControllerObject{
		get{
			return scoreControllerObject;
		}
	}
	/// <summary>
	/// Other scripts read this in their own Awake, so a SpawnController must have woken first or
	/// they get null.
	/// </summary>
	public static SpawnController ThisSpawnController{
		get{
			return thisSpawnController;
			
		}
	}

	/// <summary>
	/// Loads and instantiates the PersistentSpawnController resource; it does not check for an
	/// existing instance.
	/// </summary>
	public static void CreateSpawnController(){
		Object obj = Resources.Load("PersistentSpawnController");
		Instantiate(obj);
	}

	public GuiController GuiControllerObject{
		get{
			return guiControllerObject;
		}
	}
	public AudioController AudioControllerObject{
		get{
			return audioControllerObject;
		}
	}
	public CheckpointController CheckpointControllerObject{
		get{
			return checkpointControllerObject;
		}
	}
	public BackgroundController BackgroundControllerObject{
		get{
			return backgroundControllerObject;
		}
	}
	public LevelContainer LevelContainerObject{
		get{
			return levelContainerObject;
		}
	}

	public RadarController RadarControllerObject{
		get{
			return radarControllerObject;
		}
	}

	public SubMenuGameOver SubMenuGameOverObject{
		get{
			return subMenuGameOverObject;
		}
	}
	
	public InputGyroController InputGyroControllerObject {
		get {
			return this.inputGyroControllerObject;
		}
	}
	
	public InputJoystickController InputJoystickControllerObject {
		get {
			return this.inputJoystickControllerObject;
		}
	}
	
	public InputMetaController InputMetaControllerObject {
		get {
			return this.inputMetaControllerObject;
		}
	}

}
