using System.Linq;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
	// What the title leaves for a player who has not finished the tutorial (TitleManager._LoadScene):
	// the tutorial and boss data managers.
	static void StartTutorial()
	{
		DataManager.Instance().CreateTutorialManager();
		DataManager.Instance().CreateBossDataManager();
	}

	// A new player past the title, not yet registered (the platform login found no user).
	void NewPlayer()
	{
		CreateResident();
		DataManager.Instance().ReloadDatabase();
		PlatformsUnity.Instance.userName = "user-new";
		StartTutorial();
	}

	static void Load( string scene )
	{
		GameLoader.LoadAsync( scene );
		Assert.True( RunUntil( () => Application.loadedLevelName == scene ), scene );
	}

	// Taps a button once and runs frames until the screen has read the tap.
	static void Tap( GameObject go )
	{
		CommonButton button = go.GetComponent<CommonButton>();
		button.SendMessage( "OnClick" );
		Assert.True( RunUntil( () => !button.isTap, 300 ), go.name );
	}

	static void Tap( string path ) { Tap( GameObject.Find( path ) ); }

	static string Label( string path ) { return GameObject.Find( path ).GetComponent<UILabel>().text; }

	// No exception came from the class under test (later scenes belong to other tests).
	static void NoException( string owner ) { Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) && l.Contains( " " + owner + "." ) ); }

	// The terms text is shown; disagreeing goes back to the title, agreeing starts the battle
	// tutorial quest that the title prepared.
	[Fact]
	public void TermsDisagreeGoesToTitleAgreeStartsTheQuest()
	{
		LoginNewUser();
		StartTutorial();
		var quest = new QuestData {	// the battle tutorial quest, as the title prepares it
			databaseArea = DatabaseArea.Load( "database/area" )[0],
			databaseStage = DatabaseStage.Load( "database/stage/stage000001" )[0] };
		quest.SetQuestDrop();
		quest.CreateMissionData();
		DataManager.Instance().CreateQuestData( quest );
		TextData.SaveAddText( 32115811, "Terms of service" );

		Load( GameLoader.SERVICE );
		Assert.True( RunUntil( () => Label( "scroll_panel/title_label" ) == "Terms of service" ) );
		Tap( "disagree_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.TITLE ) );
		NoException( "ServiceTermsManager" );

		Load( GameLoader.SERVICE );
		Tap( "agree_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER ) );
		Assert.Equal( 0, DataManager.Instance().questManager.progress );
	}

	// Four pages of typed lines; a tap on a half-typed line completes it, the next tap moves
	// on; skip jumps to the last page, whose end leads to the account creation.
	[Fact]
	public void OpeningPagesSkipAndEndAtCreateID()
	{
		NewPlayer();
		for( int i = 0; i < 10; i++ ) TextData.SaveAddText( 210001 + i, "Story line number " + ( i + 1 ) );

		Load( GameLoader.OPENING );
		Assert.True( RunUntil( () => Label( "text_story" ) == "Sto" ) );
		Assert.Equal( TutorialManager.ETutorialState.eSTATE_OPENING, DataManager.Instance().tutorialManager.state );
		Tap( "next_btn" );
		Assert.Equal( "Story line number 1", Label( "text_story" ) );
		Tap( "next_btn" );
		Assert.True( RunUntil( () => Label( "text_story" ) == "Story line number 2" ) );
		Assert.NotNull( GameObject.Find( "back_image/page01" ) );
		Assert.Null( GameObject.Find( "back_image/page02" ) );

		Tap( "skip_btn" );
		Assert.NotNull( GameObject.Find( "back_image/page04" ) );
		Assert.Null( GameObject.Find( "skip_btn" ) );
		Assert.True( RunUntil( () => Label( "text_story" ) == "Story line number 8" ) );
		for( int i = 0; i < 5; i++ ) Tap( "next_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.CREATE_ID ) );
		NoException( "OpeningManager" );
	}

	// An empty name is shown in the confirm dialog and cancelled (nothing is sent); the typed
	// name, shown in the confirm dialog, is registered through the platform call, the starter items and 250 coins are given,
	// then the partner choice follows.
	[Fact]
	public void CreateAccountCancelEmptyNameThenRegister()
	{
		NewPlayer();
		Load( GameLoader.CREATE_ID );
		Tap( "CreateButton" );
		Tap( "cancel_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "cancel_btn" ) == null ) );
		Assert.Empty( m_Server.Users );

		GameObject.Find( "UserNameInput" ).GetComponent<UIInput>().text = "Alice";
		Tap( "CreateButton" );
		Assert.Equal( "Alice", GameObject.Find( "identry_confirm_dialog/text_contents" ).GetComponent<UISysFontLabel>().Text );
		Tap( "ok_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PARTNER, 3000 ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.Equal( "Alice", m_Server.GetUser( player.userId ).Name );
		Assert.Equal( "Alice", player.userName );
		Assert.Equal( 250, player.coin );
		foreach( ItemData.EItemType item in new[] { ItemData.EItemType.eITEM_TYPE_COIN_120, ItemData.EItemType.eITEM_TYPE_LONG_PUSHER, ItemData.EItemType.eITEM_TYPE_WALL } )
			Assert.Equal( 1, player.itemData.GetItemNum( item ) );
		NoException( "CreateIDManager" );
	}

	// The second partner is picked, the player goes back from the confirm frame and takes the
	// first; the card is granted by the server and leads the default deck; the invite page follows.
	[Fact]
	public void PartnerBackThenChooseFirstCard()
	{
		PlayerData player = LoginNewUser();
		StartTutorial();
		player.isInviteOpen = true;	// as the title's version reply sets it
		TextData.SaveAddText( 31100101, "Fire partner" );
		TextData.SaveAddText( 31100201, "Water partner" );
		Load( GameLoader.PARTNER );
		Transform frames = GameObject.Find( "tutorial_s19_s20" ).transform;
		GameObject select = frames.Find( "s19" ).gameObject, confirm = frames.Find( "s20" ).gameObject;
		Assert.True( RunUntil( () => select.activeSelf && !select.animation.isPlaying ) );
		Tap( "s19/char2/card_leader" );
		Assert.True( RunUntil( () => confirm.activeSelf ) );
		Assert.Equal( "Water partner", Label( "s20/char1/top_text" ) );
		Tap( "s20/char1/back_btn" );
		Assert.True( RunUntil( () => !confirm.animation.isPlaying && !select.animation.isPlaying ) );
		Tap( "s19/char1/card_leader" );
		Assert.True( RunUntil( () => Label( "s20/char1/top_text" ) == "Fire partner" ) );
		Tap( "s20/char1/ok_btn" );

		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.INVITE, 3000 ) );
		NoException( "PartnerManager" );
		Assert.True( player.IsCardIDExist( 100101 ) );
		Assert.False( player.IsCardIDExist( 100201 ) );
		Assert.Equal( new[] { 100501, 103801, 103701, 100101 }, m_Server.GetUser( player.userId ).Cards.Select( c => c.CardId ) );	// after the starter cards
		Assert.Equal( 100101, player.cardDataActive[0].databaseCard.cardId );
	}

	// A player who already holds a starter card (granted before the app was left) comes to the
	// partner choice again and takes it: no second card is asked for, and the card leads the deck.
	[Fact]
	public void PartnerAlreadyHeldLeadsTheDeck()
	{
		PlayerData player = LoginNewUser();
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		StartTutorial();
		player.isInviteOpen = true;	// as the title's version reply sets it
		Load( GameLoader.PARTNER );
		Transform frames = GameObject.Find( "tutorial_s19_s20" ).transform;
		GameObject select = frames.Find( "s19" ).gameObject, confirm = frames.Find( "s20" ).gameObject;
		Assert.True( RunUntil( () => select.activeSelf && !select.animation.isPlaying ) );
		Tap( "s19/char1/card_leader" );
		Assert.True( RunUntil( () => confirm.activeSelf && !confirm.animation.isPlaying ) );
		Tap( "s20/char1/ok_btn" );

		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.INVITE, 3000 ) );
		NoException( "PartnerManager" );
		Assert.Single( m_Server.GetUser( player.userId ).Cards, c => c.CardId == 100101 );
		Assert.Equal( 100101, player.cardDataActive[0].databaseCard.cardId );
	}

	// A wrong invite code is answered with the invalid-code dialog and the input comes back;
	// the inviter's code is accepted, its reward page is shown and the menu follows.
	[Fact]
	public void InviteWrongCodeThenRightCode()
	{
		string code = LoginNewUser( "Bob" ).inviteId;
		PlatformsUnity.Instance.userName = "user-Alice";
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( "Alice" ) ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		StartTutorial();
		TextData.SaveAddText( 31100501, "Healer" );
		TextData.SaveAddText( 150021, " is your reward" );
		TextData.SaveAddText( 169023, "Invite code" );
		TextData.SaveAddText( 169024, "Unknown code" );

		Load( GameLoader.INVITE );
		GameObject page = null;
		Assert.True( RunUntil( () => ( page = GameObject.Find( "friend_invite_id_input" ) ) != null ) );
		UIInput input = page.transform.Find( "table_top/entry_table/input_form" ).GetComponent<UIInput>();
		input.text = "I000000";
		Tap( page.transform.Find( "table_top/entry_table/input_btn" ).gameObject );
		GameObject dialog = null;
		Assert.True( RunUntil( () => ( dialog = Child( "popup_panel", "common/common_result" ) ) != null, 3000 ) );
		Assert.Equal( "Invite code", dialog.transform.Find( "title" ).GetComponent<UILabel>().text );
		Assert.Equal( "Unknown code", dialog.transform.Find( "text" ).GetComponent<UILabel>().text );
		Tap( dialog.transform.Find( "ok_btn" ).gameObject );
		Assert.True( RunUntil( () => Child( "popup_panel", "common/common_result" ) == null ) );
		Assert.NotNull( Child( "popup_panel", "friend_invite_headerfooter" ) );	// the dialog closes alone

		input.text = code;
		Tap( page.transform.Find( "table_top/entry_table/input_btn" ).gameObject );
		Assert.True( RunUntil( () => GameObject.Find( "friend_invite_bonus" ) != null, 3000 ) );
		Assert.Equal( "Healer is your reward", Label( "friend_invite_bonus/table_top/entry_table/text_inner" ) );
		Tap( "friend_invite_bonus/table_top/ok_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.MENU ) );
		NoException( "InviteManager" );
		Assert.True( m_Server.GetUser( player.userId ).InviteUsed );
		Assert.Equal( 100501, m_Server.GetUser( player.userId ).Presents.Single().ObjectId );
		Assert.Equal( 1, m_Server.Users.Single( u => u.InviteId == code ).InviteCount );
	}

	// Nothing loads the login scene; loaded directly it shows its texts and OK logs in with the
	// typed id and password: a wrong password gets the client's error dialog, whose OK leads back to
	// the title; the right one reads the player's data, marks the tutorial done and goes to the menu.
	// Cancel goes back to the title.
	[Fact]
	public void LoginSceneWrongPasswordShowsTheErrorRightOneGoesToTheMenu()
	{
		PlayerData player = LoginNewUser();
		string password = player.password;	// the login keeps the typed one
		m_Server.GetUser( player.userId ).Coin = 4321;
		TextData.SaveAddText( 200069, "Password" );
		TextData.SaveAddText( 421011, "Wrong password" );
		EngineHost.LoadScene( GameLoader.LOGIN );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.LOGIN ) );
		Assert.Equal( "Password", Label( "PassWordInput/text_password" ) );
		GameObject.Find( "UserIDInput" ).GetComponent<UIInput>().text = player.userId.ToString();
		GameObject.Find( "PassWordInput" ).GetComponent<UIInput>().text = "wrong";
		Assert.Equal( "Password", Label( "PassWordInput/text_password" ) );	// the caption stays beside what is typed
		Tap( "ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ) );
		Assert.Equal( "Wrong password", Label( "connect_w_a/text_title" ) );
		Assert.True( TitleTests.RunTappingOk( () => GameObject.Find( "close_confirm_a" ) != null ) );	// the title, stopped in its CLOSE state
		Assert.NotEqual( 4321, player.coin );
		Assert.False( DataManager.Instance().isFinishTutorial );

		EngineHost.LoadScene( GameLoader.LOGIN );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.LOGIN ) );
		GameObject.Find( "UserIDInput" ).GetComponent<UIInput>().text = player.userId.ToString();
		GameObject.Find( "PassWordInput" ).GetComponent<UIInput>().text = password;
		Tap( "ok_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.MENU, 3000 ) );
		Assert.Equal( 4321, player.coin );
		Assert.True( DataManager.Instance().isFinishTutorial );

		EngineHost.LoadScene( GameLoader.LOGIN );
		Tap( "cancel_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.TITLE ) );
		NoException( "LoginManager" );
	}
}
