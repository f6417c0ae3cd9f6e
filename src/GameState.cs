/*
 * Tracks which screen the game is on, and each time a state is assigned it runs that screen's Init
 * so the screen starts fresh.
 */
namespace PENTOMINON {

    public static class GameState {
        private static State currentState;
        public static State CurrentState {
            get { return currentState; }
            set { 
                // Any value at or below INIT is stored as INIT and returns early, so no Init runs.
                // Assigning the current state again still re-runs its Init.
                if (value <= State.INIT) {
                    currentState = State.INIT;
                    return;
                } else {
                    currentState = value;
                }
                // States not listed here are stored without an Init call. RANKING_WITH_SAVE passes
                // true to Ranking.Init.
                if (currentState == State.TITLE) {
                    Title.Init();
                } else if (currentState == State.MENU) {
                    Menu.Init();
                } else if (currentState == State.GAME) {
                    Play.Init();
                } else if (currentState == State.RANKING) {
                    Ranking.Init();
                } else if (currentState == State.RANKING_WITH_SAVE) {
                    Ranking.Init(true);
                } else if (currentState == State.HELP) {
                    Help.Init();
                } else if (currentState == State.OPTION) {
                    Option.Init();
                } else if (currentState == State.FREEPLAY) {
                    FreePlay.Init();
                }
            }
        }
    }
}
