/*
 * Sets up the gameplay context on top of ContextView_Common, with each hook calling its base
 * first. OnInst creates the level host, the building host and the network command, and OnBind
 * pairs each gameplay panel view with its mediator. OnPrep may show an interstitial ad, makes
 * Gameplay_Field the main layout, loads the current mission into Model_LevelHost and then opens
 * either a tutorial or the start panel. OnFree clears the multiplayer flag, and UpdateInputTest
 * maps keys to AI, human-seat, cheat and time-scale switches.
 */
using UnityEngine;
using LorvoTix.Shadow;
using MiroLor.BattleTime;
namespace LorvoTix.BattleTime.Gameplay {
  public class ContextView_Gameplay : ContextView_Common {
    protected override void OnInst() {
      base.OnInst();
      Model_LevelHost.Instantiate();
      ModelHost_Buildings.Instantiate();
      Command<Command_Network>.Instantiate();
    }

    protected override void OnBind() {
      base.OnBind();
      View<ViewPanel_Navigator>.Bind<MediatorPanel_Navigator>();
      View<ViewPanel_LevelField>.Bind<MediatorPanel_LevelField>();
      View<ViewPanel_LevelStart>.Bind<MediatorPanel_LevelStart>();
      View<ViewPanel_LevelEnd>.Bind<MediatorPanel_LevelEnd>();
      View<ViewPanel_LevelPause>.Bind<MediatorPanel_LevelPause>();
      View<ViewPanel_Notes>.Bind<MediatorPanel_Notes>();
      View<ViewPanel_LevelTutorial>.Bind<MediatorPanel_LevelTutorial>();
    }

    protected override void OnPrep() {
      base.OnPrep();
      // The ad is shown only while sidAdvertsOff is 0 and the mission number is above 2, so
      // missions 1 and 2 never show it and mission 3 with adverts on does.
      if(Model_Wallet.instance.sidAdvertsOff.value==0 && ModelHost_Missions.instance.currentMission.num>2){
        IService_IronSource.instance.Show(IService_IronSource.AdType.InterstitialAd);
      }
      Command<Command_SwitchLayout>.instance.mainLayout = Layout_Name.Gameplay_Field;
      ModelItem_Mission mission = ModelHost_Missions.instance.currentMission;
      // The level is loaded before the branch below opens a tutorial or start panel for it.
      Model_LevelHost.instance.Load(mission);
      // Missions 1 to 4 each name one tutorial, which opens only if it exists and its sidCompleted
      // is 0. Otherwise, and for every other mission number, the start panel opens. The tutorial
      // layout is shown before the signal carrying the tutorial is dispatched.
      if(mission.num==1){
        ModelItem_Tutorial tutorial = ModelHost_Tutorials.instance.GetItem("Tutorial_M001_SingleAttack");
        if(tutorial!=null && tutorial.sidCompleted.value==0){
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Tutorial);
          Signal_ShowTutorial.instance.Dispatch(tutorial);
        }else{
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Start);
        }
      }else if(mission.num==2){
        ModelItem_Tutorial tutorial = ModelHost_Tutorials.instance.GetItem("Tutorial_M002_DoubleAttack");
        if(tutorial!=null && tutorial.sidCompleted.value==0){
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Tutorial);
          Signal_ShowTutorial.instance.Dispatch(tutorial);
        }else{
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Start);
        }
      }else if(mission.num==3){
        ModelItem_Tutorial tutorial = ModelHost_Tutorials.instance.GetItem("Tutorial_M003_ForgeShow");
        if(tutorial!=null && tutorial.sidCompleted.value==0){
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Tutorial);
          Signal_ShowTutorial.instance.Dispatch(tutorial);
        }else{
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Start);
        }
      }else if(mission.num==4){
        ModelItem_Tutorial tutorial = ModelHost_Tutorials.instance.GetItem("Tutorial_M004_StableShow");
        if(tutorial!=null && tutorial.sidCompleted.value==0){
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Tutorial);
          Signal_ShowTutorial.instance.Dispatch(tutorial);
        }else{
          Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Start);
        }
      }else{
        Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Start);
      }
    }

    protected override void OnFree() {
      base.OnFree();
      // The flag lives on the shared service instance, so it is reset here to keep it from
      // outlasting this context.
      IService_GameSparks.instance.isMultiplayerBattle = false;
    }

    protected override void UpdateInputTest() {
      base.UpdateInputTest();
      // Q, W, E and R flip the AI flag of players 1 to 4, so players must hold at least five
      // entries. A to F set humanID to 1 to 4, and G sets it to 0.
      if(Input.GetKeyDown(KeyCode.Q)) Model_LevelHost.instance.players[1].AI = !Model_LevelHost.instance.players[1].AI;
      if(Input.GetKeyDown(KeyCode.W)) Model_LevelHost.instance.players[2].AI = !Model_LevelHost.instance.players[2].AI;
      if(Input.GetKeyDown(KeyCode.E)) Model_LevelHost.instance.players[3].AI = !Model_LevelHost.instance.players[3].AI;
      if(Input.GetKeyDown(KeyCode.R)) Model_LevelHost.instance.players[4].AI = !Model_LevelHost.instance.players[4].AI;
      if(Input.GetKeyDown(KeyCode.A)) Model_LevelHost.instance.humanID = 1;
      if(Input.GetKeyDown(KeyCode.S)) Model_LevelHost.instance.humanID = 2;
      if(Input.GetKeyDown(KeyCode.D)) Model_LevelHost.instance.humanID = 3;
      if(Input.GetKeyDown(KeyCode.F)) Model_LevelHost.instance.humanID = 4;
      if(Input.GetKeyDown(KeyCode.G)) Model_LevelHost.instance.humanID = 0;
      // Z and X force a won or lost battle. The number keys 1, 2, 3, 4 and 8 set Time.timeScale to
      // that factor.
      if(Input.GetKeyDown(KeyCode.Z)) Model_LevelHost.instance.CheatWonBattle();
      if(Input.GetKeyDown(KeyCode.X)) Model_LevelHost.instance.CheatLostBattle();
      if(Input.GetKeyDown(KeyCode.Alpha1)) Time.timeScale = 1;
      if(Input.GetKeyDown(KeyCode.Alpha2)) Time.timeScale = 2;
      if(Input.GetKeyDown(KeyCode.Alpha3)) Time.timeScale = 3;
      if(Input.GetKeyDown(KeyCode.Alpha4)) Time.timeScale = 4;
      if(Input.GetKeyDown(KeyCode.Alpha8)) Time.timeScale = 8;
    }
  }
}
