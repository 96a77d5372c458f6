/*
 * Draws a row of 50-pixel on-screen buttons for manual testing. They force a win or a loss of the
 * match, set chips to 100000, log Unity's genuine-build flags, raise the player level by one with
 * its level-up notice, and call the quest manager's test hook.
 */
using UnityEngine;

public class Test1: MonoBehaviour {

    private void OnGUI() {
        if ( GUI.Button( new Rect( 0, 0, 50, 50 ), "win" ) ) {
            SingleClass<BallOneMatch>.GetInstance().GameSet( true );
        }
        if ( GUI.Button( new Rect( 60, 0, 50, 50 ), "lose" ) ) {
            SingleClass<BallOneMatch>.GetInstance().GameSet( false );
        }
        if ( GUI.Button( new Rect( 120, 0, 50, 50 ), "addChip" ) ) {
            var setter = new UserCustomDataSetter( PVPSdk.PVPGlobal.localAppPlayer );
            setter.BeginSet();
            setter.chip = 100000;
            setter.EndSet();
        }
        if ( GUI.Button( new Rect( 180, 0, 50, 50 ), "open" ) ) {
            Debug.Log("ss = "+Application.genuine + "\t = "+Application.genuineCheckAvailable);
        }
        if ( GUI.Button( new Rect( 240, 0, 50, 50 ), "level+1" ) ) {
            var getter = new UserCustomDataGetter(PVPSdk.PVPGlobal.localAppPlayer);
            var setter = new UserCustomDataSetter(PVPSdk.PVPGlobal.localAppPlayer);
            setter.BeginSet();
            // The getter still reads the old level here, so the notice gets the old and new values
            // (for example 4 and 5) before the setter writes 5.
            NotifyPopper.Levelup( getter.level, getter.level + 1 );
            setter.level = getter.level + 1;
            setter.EndSet();
        }
        if ( GUI.Button( new Rect( 300, 0, 50, 50 ), "Refresh" ) ) {
            FrontEndUserData.questManager.TestTakeCue();
        }
    }
}
