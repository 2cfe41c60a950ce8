//the posible states the rages can experience
public enum KarateBazState
{
	/// <summary>
	/// Game screen states; InStickAnimation is separate from InRound, so touches can be told apart
	/// while the swatter moves.
	/// </summary>
	InInstructionsScreen, 	// Mostrato l'HUD delle istruzioni
    InHudIntro,             // Mostrato l'HUD in fase di attivazione
	InRound,				// Sono in un round: ciclo di round (cosa sto facendo? colpendo uno stecco? rompendo uno stecco?) misurazione del tempo
	InStickAnimation,		// Facendo l'animazione dello scacciamosche
	InResultsScreen,		// Visualizzando il resultHUD
	InExitConfirmation, 	// Chiedendo se l'utenta vuole uscire
    /// <summary>
    /// Wake-up screen, answered through SvegliaConfermationDelegate.
    /// </summary>
    InSveglia               // HUD Sveglia
}	
