/*
 * Drives a game-mode selection screen. On Start it resets the emergency rate, shows or hides the
 * emergency controls and the mode buttons according to GameManager.airport, and briefly shows an
 * explosion effect. EmergenciesAdjust turns the slider position into a label and stores it in
 * GameManager.emergencyRate. Each select method records a GameMode in GameManager and starts a
 * coroutine that shows the loading panel, begins an asynchronous load of the scene named after the
 * chosen airport, and copies the load's progress into the loading bar every frame. Choices reach
 * the next scene only through GameManager's static fields, so they must be set before a load
 * begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// None of the public references is assigned in this class, so each must be wired up in the scene
/// before Start runs, because Start reads several of them immediately.
/// </summary>
public class UIControl_ChooseGameMode : MonoBehaviour
{
    /// <summary>
    /// Container for the emergency slider and its labels. Start shows or hides it depending on the
    /// airport and, at KingstonJamaica, on how many airports the player owns.
    /// </summary>
    public GameObject emergenciesOption;
    public Slider emergenciesSlider;
    public Text emergenciesNoneText;
    public Text emergenciesRateText;

    /// <summary>
    /// Notice panel shown in place of the emergency controls. Start hides it at every airport
    /// except Vancouver, and at KingstonJamaica when no other airport is owned.
    /// </summary>
    public GameObject noEmergenciesGameObject;
    public Text noEmergenciesText;

    // Start is called before the first frame update
    void Start()
    {
      // Reset to 0 so that a rate chosen on an earlier visit does not carry into the next game,
      // and so the stored rate matches the "NONE" label set just below.
      GameManager.emergencyRate = 0;
      emergenciesNoneText.text = "NONE";
      emergenciesRateText.text = "";

      print("airport is " + GameManager.airport);
      // Three outcomes. Vancouver hides the emergency controls and keeps the notice with its own
      // text. KingstonJamaica is gated on ownership. Every other airport hides the notice and
      // leaves emergenciesOption in whatever state the scene gave it.
      if (GameManager.airport==Airport.Vancouver){
        print("vancouver chosen");
        emergenciesOption.SetActive(false);
        noEmergenciesText.text = "Emergencies are not available at Vancouver Harbour.";
      
      }else if (GameManager.airport==Airport.KingstonJamaica){

        print("Jamaica chosen");
        // Emergencies stay hidden behind the notice unless the player owns at least one airport.
        emergenciesOption.SetActive(false);
        noEmergenciesText.text = "Please buy at least one airport to unlock emergencies.";
        // For example, if only Boston is owned the count is 1, so the notice is hidden and the
        // slider is shown. With nothing owned the count is 0, and the notice stays up with the
        // purchase message.
        if (simpleOwnershipCheck() > 0){
          noEmergenciesGameObject.SetActive(false);
          emergenciesOption.SetActive(true);
        }
        
      }else{
        noEmergenciesGameObject.SetActive(false);
      }

      // Castlegar shows the two fire-mode buttons and their instructions but does not touch
      // m100Button or ttButton, which keep their scene state. Every other airport turns those two
      // buttons on and hides all three fire controls.
      if (GameManager.airport==Airport.Castlegar){
          fireButton.SetActive(true);
          largeFireButton.SetActive(true);
          fireInstructions.SetActive(true);


      }else{
          m100Button.SetActive(true);
          ttButton.SetActive(true);
          fireButton.SetActive(false);
          largeFireButton.SetActive(false);
          fireInstructions.SetActive(false);
      }
      // Creates an instance of the explosion prefab, moves it to the world origin and activates
      // it. Invoke then schedules deactivateExplosions by its string name after 3 seconds, so
      // renaming that method stops the call without a compile error.
      explosion1 = Instantiate(explosion, new Vector3(10000f, 10000f, 10000f), new Quaternion(0, 0, 0, 0));
      explosion1.transform.position = new Vector3(0, 0, 0);
      explosion1.SetActive(true);
      Invoke("deactivateExplosions",3);
      Debug.Log("invoked explosion");


    }
    /// <summary>
    /// Reached only through the Invoke in Start. It only deactivates the instance and does not
    /// destroy it, so the object remains in the scene, inactive.
    /// </summary>
    void deactivateExplosions(){
        explosion1.SetActive(false);
        Debug.Log("deactivated explostion");
    }
    /// <summary>
    /// Counts owned airports from eleven PlayerPrefs keys and returns a value from 0 to 11. GetInt
    /// returns 0 for a missing key, so an airport never bought counts as not owned. Only a stored
    /// value of exactly 1 adds to the count. No key for KingstonJamaica is checked.
    /// </summary>
    int simpleOwnershipCheck(){
      int counter = 0;
      if (PlayerPrefs.GetInt("playerOwns_TorontoIsland")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_RockyMountain")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_LaGuardia")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_Vancouver")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_Castlegar")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_LosAngeles")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_Boston")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_Seattle")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_Gibraltar")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_SanDiego")==1){
        counter++;
      }
      if (PlayerPrefs.GetInt("playerOwns_Dallas")==1){
        counter++;
      }
      return counter;
    }

    /// <summary>
    /// Slider handler. The value is truncated to an int, and values 0 to 3 each set exactly one of
    /// the two labels non-empty. For example, a value of 2 shows "SOME", blanks the "NONE" text and
    /// stores 2 as the rate. A value outside 0 to 3 leaves both labels as they were but is still
    /// stored.
    /// </summary>
    public void EmergenciesAdjust(){
      switch((int)emergenciesSlider.value){
        case 0:
          emergenciesNoneText.text = "NONE";
          emergenciesRateText.text = "";
          break;
        case 1:
          emergenciesNoneText.text = "";
          emergenciesRateText.text = "FEW";
          break;
        case 2:
          emergenciesNoneText.text = "";
          emergenciesRateText.text = "SOME";
          break;
        case 3:
          emergenciesNoneText.text = "";
          emergenciesRateText.text = "MAX";
          break;                    
      }
      // Stored in the static GameManager so that the rate survives the scene change. The same
      // truncated int is used that chose the label.
      GameManager.emergencyRate=(int)emergenciesSlider.value;
      print("chooseGameMode sets GameManager.emergencyRate = " + GameManager.emergencyRate);
    }
    /// <summary>
    /// Loads the scene synchronously by name. It neither sets gameMode nor shows the loading panel.
    /// </summary>
    public void selectChooseTrafficPattern() {
        SceneManager.LoadScene("ChooseTrafficPattern");
    }

    //// CONTINUOUS PLAY MODE
    public void selectContinuousPlay() {
      // The mode is written before the coroutine starts so that it is already in GameManager when
      // the airport scene begins loading.
      GameManager.gameMode = GameMode.continuousPlay;
      StartCoroutine(ContinuousPlayCoroutine());
      
    }
    /// <summary>
    /// Shared by all six loading coroutines: the panel shown during loading, the bar whose fill
    /// follows load progress, and the operation currently being tracked. A second mode button
    /// pressed during a load starts another coroutine, which overwrites async.
    /// </summary>
    public GameObject LoadingScene;
    public Image LoadingBar;
    AsyncOperation async;

    /// <summary>
    /// Runs as a Unity coroutine. Each yield returns control until the next frame, so the UI keeps
    /// updating while the scene loads.
    /// </summary>
    IEnumerator ContinuousPlayCoroutine()
    {
      LoadingScene.SetActive(true);
      // Scene names match the Airport member names one for one. An airport added to the game needs
      // a case here and in each of the other five coroutines, which use identical tables.
      switch(GameManager.airport){
        case Airport.KingstonJamaica:
          async = SceneManager.LoadSceneAsync("KingstonJamaica");
          break;
        case Airport.TorontoIsland:
          async = SceneManager.LoadSceneAsync("TorontoIsland");
          break;
        case Airport.RockyMountain:
          async = SceneManager.LoadSceneAsync("RockyMountain");
          break;
        case Airport.LaGuardia:
          async = SceneManager.LoadSceneAsync("LaGuardia");
          break;
        case Airport.Vancouver:
          async = SceneManager.LoadSceneAsync("Vancouver");
          break;
        case Airport.Castlegar:
          async = SceneManager.LoadSceneAsync("Castlegar");
          break;         
        case Airport.LosAngeles:
          async = SceneManager.LoadSceneAsync("LosAngeles");
          break;
        case Airport.Boston:
          async = SceneManager.LoadSceneAsync("Boston");
          break;
        case Airport.Seattle:
          async = SceneManager.LoadSceneAsync("Seattle");
          break;
        case Airport.Gibraltar:
          async = SceneManager.LoadSceneAsync("Gibraltar");
          break;        
        case Airport.SanDiego:
          async = SceneManager.LoadSceneAsync("SanDiego");
          break;        
        case Airport.Dallas:
          async = SceneManager.LoadSceneAsync("Dallas");
          break;                      
        
      }
      
      // The bar starts empty and is then set to the operation's progress once per frame. Unity's
      // progress normally holds near 0.9 until the new scene activates and replaces this one, so
      // the bar is not expected to show 1.
      LoadingBar.fillAmount = 0;
      while (!async.isDone)
      {
        LoadingBar.fillAmount = async.progress;
        // Yielding null resumes on the next frame, which polls isDone once per frame rather than
        // blocking.
        yield return null;
      }
    }

    //// BUILDING TRAFFIC MODE
    public void selectBuildingTraffic() {

      // Building-traffic mode follows the same pattern: record the mode, then load the airport
      // scene in the background.
      GameManager.gameMode = GameMode.buildingTraffic;
      StartCoroutine(BuildingTrafficCoroutine());

      
    }

    /// <summary>
    /// Identical to ContinuousPlayCoroutine. Only the mode set beforehand by the caller differs.
    /// </summary>
    IEnumerator BuildingTrafficCoroutine()
    {
      LoadingScene.SetActive(true);
      switch(GameManager.airport){
        case Airport.KingstonJamaica:
          async = SceneManager.LoadSceneAsync("KingstonJamaica");
          break;
        case Airport.TorontoIsland:
          async = SceneManager.LoadSceneAsync("TorontoIsland");
          break;
        case Airport.RockyMountain:
          async = SceneManager.LoadSceneAsync("RockyMountain");
          break;
        case Airport.LaGuardia:
          async = SceneManager.LoadSceneAsync("LaGuardia");
          break;
        case Airport.Vancouver:
          async = SceneManager.LoadSceneAsync("Vancouver");
          break;
        case Airport.Castlegar:
          async = SceneManager.LoadSceneAsync("Castlegar");
          break;         
        case Airport.LosAngeles:
          async = SceneManager.LoadSceneAsync("LosAngeles");
          break;
        case Airport.Boston:
          async = SceneManager.LoadSceneAsync("Boston");
          break;
        case Airport.Seattle:
          async = SceneManager.LoadSceneAsync("Seattle");
          break;
        case Airport.Gibraltar:
          async = SceneManager.LoadSceneAsync("Gibraltar");
          break;        
        case Airport.SanDiego:
          async = SceneManager.LoadSceneAsync("SanDiego");
          break;        
        case Airport.Dallas:
          async = SceneManager.LoadSceneAsync("Dallas");
          break;                      
        
      }
      LoadingBar.fillAmount = 0;
      while (!async.isDone)
      {
        LoadingBar.fillAmount = async.progress;
        yield return null;
      }
    }

    //// TIME TRIAL MODE
    public void selectTimeTrial() {
      // Time-trial mode, selected from the button that Start enables at every airport except
      // Castlegar.
      GameManager.gameMode = GameMode.timeTrial;
      StartCoroutine(TimeTrialCoroutine());

    }

    /// <summary>
    /// Same airport-to-scene table and progress loop as the other loading coroutines.
    /// </summary>
    IEnumerator TimeTrialCoroutine()
    {
      LoadingScene.SetActive(true);
      switch(GameManager.airport){
        case Airport.KingstonJamaica:
          async = SceneManager.LoadSceneAsync("KingstonJamaica");
          break;
        case Airport.TorontoIsland:
          async = SceneManager.LoadSceneAsync("TorontoIsland");
          break;
        case Airport.RockyMountain:
          async = SceneManager.LoadSceneAsync("RockyMountain");
          break;
        case Airport.LaGuardia:
          async = SceneManager.LoadSceneAsync("LaGuardia");
          break;
        case Airport.Vancouver:
          async = SceneManager.LoadSceneAsync("Vancouver");
          break;
        case Airport.Castlegar:
          async = SceneManager.LoadSceneAsync("Castlegar");
          break;         
        case Airport.LosAngeles:
          async = SceneManager.LoadSceneAsync("LosAngeles");
          break;
        case Airport.Boston:
          async = SceneManager.LoadSceneAsync("Boston");
          break;
        case Airport.Seattle:
          async = SceneManager.LoadSceneAsync("Seattle");
          break;
        case Airport.Gibraltar:
          async = SceneManager.LoadSceneAsync("Gibraltar");
          break;        
        case Airport.SanDiego:
          async = SceneManager.LoadSceneAsync("SanDiego");
          break;        
        case Airport.Dallas:
          async = SceneManager.LoadSceneAsync("Dallas");
          break;                      
        
      }
      LoadingBar.fillAmount = 0;
      while (!async.isDone)
      {
        LoadingBar.fillAmount = async.progress;
        yield return null;
      }
    }

    //// MOVE 100 MODE
    public void selectMove100() {
      // Move-100 mode. Its button is made active by Start at every airport except Castlegar.
      GameManager.gameMode = GameMode.move100;
      StartCoroutine(Move100Coroutine());

    }

    /// <summary>
    /// Same loading sequence. The airport scene decides how to run this mode by reading
    /// GameManager.gameMode.
    /// </summary>
    IEnumerator Move100Coroutine()
    {
      LoadingScene.SetActive(true);
      switch(GameManager.airport){
        case Airport.KingstonJamaica:
          async = SceneManager.LoadSceneAsync("KingstonJamaica");
          break;
        case Airport.TorontoIsland:
          async = SceneManager.LoadSceneAsync("TorontoIsland");
          break;
        case Airport.RockyMountain:
          async = SceneManager.LoadSceneAsync("RockyMountain");
          break;
        case Airport.LaGuardia:
          async = SceneManager.LoadSceneAsync("LaGuardia");
          break;
        case Airport.Vancouver:
          async = SceneManager.LoadSceneAsync("Vancouver");
          break;
        case Airport.Castlegar:
          async = SceneManager.LoadSceneAsync("Castlegar");
          break;         
        case Airport.LosAngeles:
          async = SceneManager.LoadSceneAsync("LosAngeles");
          break;
        case Airport.Boston:
          async = SceneManager.LoadSceneAsync("Boston");
          break;
        case Airport.Seattle:
          async = SceneManager.LoadSceneAsync("Seattle");
          break;
        case Airport.Gibraltar:
          async = SceneManager.LoadSceneAsync("Gibraltar");
          break;        
        case Airport.SanDiego:
          async = SceneManager.LoadSceneAsync("SanDiego");
          break;        
        case Airport.Dallas:
          async = SceneManager.LoadSceneAsync("Dallas");
          break;                      
        
      }
      LoadingBar.fillAmount = 0;
      while (!async.isDone)
      {
        LoadingBar.fillAmount = async.progress;
        yield return null;
      }
    }

    //// Fire MODE
    public void selectFire() {
      // GameManager.gameMode carries the fire mode into the scene.
      GameManager.gameMode = GameMode.fire;
      // The fire button is shown only at Castlegar, but the coroutine still covers every airport
      // in its table.
      StartCoroutine(FireCoroutine());

    }

    /// <summary>
    /// Same airport-to-scene table and progress loop as the other coroutines.
    /// </summary>
    IEnumerator FireCoroutine()
    {
      LoadingScene.SetActive(true);
      switch(GameManager.airport){
        case Airport.KingstonJamaica:
          async = SceneManager.LoadSceneAsync("KingstonJamaica");
          break;
        case Airport.TorontoIsland:
          async = SceneManager.LoadSceneAsync("TorontoIsland");
          break;
        case Airport.RockyMountain:
          async = SceneManager.LoadSceneAsync("RockyMountain");
          break;
        case Airport.LaGuardia:
          async = SceneManager.LoadSceneAsync("LaGuardia");
          break;
        case Airport.Vancouver:
          async = SceneManager.LoadSceneAsync("Vancouver");
          break;
        case Airport.Castlegar:
          async = SceneManager.LoadSceneAsync("Castlegar");
          break;         
        case Airport.LosAngeles:
          async = SceneManager.LoadSceneAsync("LosAngeles");
          break;
        case Airport.Boston:
          async = SceneManager.LoadSceneAsync("Boston");
          break;
        case Airport.Seattle:
          async = SceneManager.LoadSceneAsync("Seattle");
          break;
        case Airport.Gibraltar:
          async = SceneManager.LoadSceneAsync("Gibraltar");
          break;        
        case Airport.SanDiego:
          async = SceneManager.LoadSceneAsync("SanDiego");
          break;        
        case Airport.Dallas:
          async = SceneManager.LoadSceneAsync("Dallas");
          break;                      
        
      }

      LoadingBar.fillAmount = 0;
      while (!async.isDone)
      {
        LoadingBar.fillAmount = async.progress;
        yield return null;
      }
    }

    //// LargeFire MODE
    public void selectLargeFire() {
      // GameManager.gameMode carries the large-fire mode into the scene.
      GameManager.gameMode = GameMode.largeFire;
      // Reached from largeFireButton, which Start shows only at Castlegar.
      StartCoroutine(LargeFireCoroutine());

    }

    /// <summary>
    /// Same loading sequence. Only the mode recorded beforehand sets it apart from FireCoroutine.
    /// </summary>
    IEnumerator LargeFireCoroutine()
    {
      LoadingScene.SetActive(true);
      switch(GameManager.airport){
        case Airport.KingstonJamaica:
          async = SceneManager.LoadSceneAsync("KingstonJamaica");
          break;
        case Airport.TorontoIsland:
          async = SceneManager.LoadSceneAsync("TorontoIsland");
          break;
        case Airport.RockyMountain:
          async = SceneManager.LoadSceneAsync("RockyMountain");
          break;
        case Airport.LaGuardia:
          async = SceneManager.LoadSceneAsync("LaGuardia");
          break;
        case Airport.Vancouver:
          async = SceneManager.LoadSceneAsync("Vancouver");
          break;
        case Airport.Castlegar:
          async = SceneManager.LoadSceneAsync("Castlegar");
          break;         
        case Airport.LosAngeles:
          async = SceneManager.LoadSceneAsync("LosAngeles");
          break;
        case Airport.Boston:
          async = SceneManager.LoadSceneAsync("Boston");
          break;
        case Airport.Seattle:
          async = SceneManager.LoadSceneAsync("Seattle");
          break;
        case Airport.Gibraltar:
          async = SceneManager.LoadSceneAsync("Gibraltar");
          break;        
        case Airport.SanDiego:
          async = SceneManager.LoadSceneAsync("SanDiego");
          break;        
        case Airport.Dallas:
          async = SceneManager.LoadSceneAsync("Dallas");
          break;                      
        
      }
      LoadingBar.fillAmount = 0;
      while (!async.isDone)
      {
        LoadingBar.fillAmount = async.progress;
        yield return null;
      }
    }
    /// <summary>
    /// Move-100 and time-trial buttons. Start activates them at every airport except Castlegar.
    /// </summary>
    public GameObject m100Button;
    public GameObject ttButton;

    /// <summary>
    /// Fire-mode controls. Start shows them at Castlegar and hides them everywhere else.
    /// </summary>
    public GameObject fireButton;
    public GameObject largeFireButton;
    public GameObject fireInstructions;

    /// <summary>
    /// Any value assigned here is replaced in Start by the new instance of the explosion prefab,
    /// which deactivateExplosions later turns off.
    /// </summary>
    public GameObject explosion1;
    /// <summary>
    /// Prefab that Start clones. The prefab itself is never activated or moved.
    /// </summary>
    public GameObject explosion;
}
