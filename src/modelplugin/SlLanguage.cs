/*
 * Holds the game's fixed table of interface text. Sl fills a dictionary at construction, mapping
 * each lookup key to an SlLanguage entry that carries one string per language position, and
 * getLanguage picks the string for a numeric index. Nothing is loaded from outside, so every text
 * is written into the constructor, and adding or changing a label means editing that list. Reading
 * a text takes two steps: index languages with the exact key, then call getLanguage with a number
 * from 0 to 4.
 */
using System.Collections.Generic;

namespace modelplugin
{
	public class Sl
	{
		/// <summary>
		/// Keyed by the lookup string, not the displayed text, and the two differ in places: key "2
		/// PLAYER" holds "2 PLAYERS", and key "Simple:" holds "Simple" without the colon. Keys are
		/// exact and case-sensitive, so "KILLS", "KILL" and "killnor" are separate entries, and
		/// "LEVEL " keeps its trailing space.
		/// </summary>
		public Dictionary<string, SlLanguage> languages = new Dictionary<string, SlLanguage>();

		/// <summary>
		/// Dictionary.Add throws ArgumentException on a repeated key, so a duplicate anywhere in
		/// this list makes constructing Sl fail. Each new label needs a fresh key, with its strings
		/// given in the argument order that getLanguage reads as indices 0 to 4.
		/// </summary>
		public Sl()
		{
			languages.Add("1 PLAYER",new SlLanguage("1 PLAYER","1 プレーヤー","1 플레이어","1 ИГРОК","1 NGƯỜI CHƠI"));
			languages.Add("2 PLAYER",new SlLanguage("2 PLAYERS","2 プレーヤー","2 플레이어","2 ИГРОКА","2 NGƯỜI CHƠI"));
			languages.Add("OPTIONS",new SlLanguage("OPTIONS","オプション","옵션","ОПЦИИ","CÀI ĐẶT"));
			languages.Add("BOOSTERS",new SlLanguage("BOOSTERS","ブースター","부스터","БУСТЕРЫ","BOOSTERS"));
			languages.Add("MORE GAMES",new SlLanguage("MORE GAMES","他のゲーム","더 많은 게임들","ЕЩЕ ИГРЫ","GAME KHÁC"));
			languages.Add("EXIT",new SlLanguage("EXIT","出口","출구","ВЫХОД","THOÁT"));
			languages.Add("START",new SlLanguage("START","開始","스타트","СТАРТ","BẮT ĐẦU"));
			languages.Add("BACK",new SlLanguage("BACK","バック","뒤로","НАЗАД","TRỞ LẠI"));
			languages.Add("RESET",new SlLanguage("RESET","リセット","다시 놓기","СБРОС","LẬP LẠI"));
			languages.Add("CANCEL",new SlLanguage("CANCEL","キャンセル","취소하다","ОТМЕНА","HỦY"));
			languages.Add("CONTINUE",new SlLanguage("CONTINUE","持続する","잇다","ПРОДОЛЖИТЬ","TIẾP TỤC"));
			languages.Add("SELECT LEVEL",new SlLanguage("SELECT LEVEL","選択レベル","레벨 선택","ВЫБРАТЬ УРОВЕНЬ","CHỌN LEVEL"));
			// Several entries store empty strings at some positions, and getLanguage returns them
			// as stored, with no fallback to the first argument.
			languages.Add("LEVEL ",new SlLanguage("LEVEL ","","","УРОВЕНЬ ",""));
			languages.Add("level",new SlLanguage("level","レベル","수평","уровень","level"));
			languages.Add("Best:",new SlLanguage("Best:","ベスト","베스트","Лучший:","Điểm cao:"));
			languages.Add("VERSUS",new SlLanguage("VERSUS","対","대","ДРУГ ПРОТИВ ДРУГА","ĐẤU VỚI"));
			languages.Add("ENDLESS MODE",new SlLanguage("ENDLESS MODE","無限モード","무한 모드","БЕСКОНЕЧНЫЙ РЕЖИМ","CHẾ ĐỘ ENDLESS"));
			languages.Add("CAMPAIGN SELECT",new SlLanguage("CAMPAIGN SELECT","キャンペーン選択","캠페인 선택","ВЫБОР КАМПАНИИ","CHỌN CHIẾN DỊCH"));
			languages.Add("LOCKED",new SlLanguage("LOCKED","ロックされた","잠김","ЗАКРЫТО","KHÓA"));
			languages.Add("UNLOCK",new SlLanguage("UNLOCK","ロック解除する","잠금 해제","ОТКРЫТЬ","MỞ KHÓA"));
			languages.Add("MAIN MENU",new SlLanguage("MAIN MENU","メニュー","메인 메뉴","В МЕНЮ","MENU"));
			languages.Add("TO LEVELS",new SlLanguage("TO LEVELS","レベルへ","수준으로","К УРОВНЯМ","ĐẾN LEVELS"));
			languages.Add("NEXT LEVEL",new SlLanguage("NEXT LEVEL","次のレベル","다음 레벨","СЛЕД.","LEVEL SAU"));
			languages.Add("RETRY",new SlLanguage("RETRY","リトライ","다시 해 보다","ЕЩЕ РАЗ","THỬ LẠI"));
			languages.Add("REPLAY",new SlLanguage("REPLAY","リプレイ","다시 하다","ПОВТОР","CHƠI LẠI"));
			languages.Add("PAUSE",new SlLanguage("PAUSE","ポーズ","중지","ПАУЗА","TẠM DỪNG"));
			languages.Add("RESUME", new SlLanguage("RESUME","履歴書","이력서","ПРОДОЛЖ.","TIẾP TỤC"));
			languages.Add("RESTART",new SlLanguage("RESTART","再起動","재시작","ЗАНОВО","KHỞI ĐỘNG LẠI"));
			languages.Add("Time:",new SlLanguage("Time:","時間:","시각:","Время:","Thời gian:"));
			languages.Add("Kills:",new SlLanguage("Kills:","殺害:","살인:","Убито:","Giết:"));
			languages.Add("KILLS",new SlLanguage("KILLS","殺害","살인","УБИТО","GIẾT"));
			languages.Add("KILL",new SlLanguage("KILL","殺害","살인","Убить","GIẾT"));
			languages.Add("killnor",new SlLanguage("kill","","","Убить",""));
			// Each \n inside these literals is a newline character, so a multi-line label is kept
			// as a single entry.
			languages.Add("BoostersUnavailable",new SlLanguage("Boosters are unavailable\nin this mode","ブースターは利用できません\nこのモードでは","부스터를 사용할 수 없습니다.\n이 모드에서","Бустеры не доступны\nв этом режиме","Boosters không có sẵn\ntrong chế độ này"));
			languages.Add("OnlyOneBooster",new SlLanguage("You can use only\none booster per fight","あなただけが使用できます\n戦闘ごとに1つのブースター","너는 오직 사용할 수있다.\n싸움마다 한 번의 부스터","Только один бустер можно\nиспользовать за бой","Bạn chỉ được sử dụng\n một booster cho mỗi trận chiến"));
			languages.Add("UnlockDesc",new SlLanguage("Are you sure want to unlock this campaign?","このキャンペーンのロックを解除してもよろしいですか？","이 캠페인의 잠금을 해제 하시겠습니까?","Вы уверены, что хотите, чтобы разблокировать эту кампанию?","Bạn có thực sự muốn mua chiến dịch này?"));
			languages.Add("YES",new SlLanguage("YES","はい","예","да","ĐỒNG Ý"));
			languages.Add("NO",new SlLanguage("NO","","아니","","KHÔNG"));

			languages.Add("CLASSIC STICK",new SlLanguage("CLASSIC STICK","クラシック","권위 있는","Классическая","STICK CỔ ĐIỂN"));
			languages.Add("ADVANCED STICK",new SlLanguage("ADVANCED STICK","アドバンスト","많은","Продвинутая","STICK NÂNG CAO"));
			languages.Add("STICK OF NINJA",new SlLanguage("STICK OF NINJA","忍者の道","닌자의 길","Путь Ниндзя","STICK NINJA"));
			languages.Add("STICK OF LAW",new SlLanguage("STICK OF LAW","スティック法","스틱 법","Палка Закона","STICK CẢNH SÁT"));
			languages.Add("STICK OF DEAD",new SlLanguage("STICK OF DEAD","","","Живым или мертвым","SỐNG CHẾT"));
			languages.Add("STICK OF NINJA 2",new SlLanguage("STICK OF NINJA 2","忍者2の道","닌자 2의 방법","Путь Ниндзя 2","STICK NINJA 2"));
			languages.Add("STICK OF LAW 2",new SlLanguage("STICK OF LAW 2","スティック第2幕","스틱 법 (2)","Палка Закона 2","STICK CẢNH SÁT 2"));
			languages.Add("SPIKED STICK",new SlLanguage("SPIKED STICK","致命的ないばら","치명적인 가시","Смертельные Шипы","STICK BẪY"));
			languages.Add("STICK OF GIANT",new SlLanguage("STICK OF GIANT","巨人","거대한","Великан","STICK NGƯỜI KHỔNG LỒ"));
			languages.Add("STICK BOXING",new SlLanguage("STICK BOXING","ボクサー","권투 선수","Боксер","STICK ĐẤM BỐC"));
			languages.Add("VIKING STICK",new SlLanguage("VIKING STICK","バイキング","바이킹","Викинги","STICK ÔNG VUA"));

			// Keys such as "Boosters Desc" and "Health Booster Desc" do not match their wording,
			// so these texts can only be found by key.
			languages.Add("Boosters Desc",new SlLanguage("(Click on icon to buy)","(買うにはアイコンをクリックしてください)","(구매할 아이콘을 클릭하십시오.)","(Нажми на иконку для покупки)","(Ấn vào biểu tượng để mua)"));

			languages.Add("Health Booster Desc",new SlLanguage("Totally restored health of the stickman","スティックマンの完全に回復した健康","막대기의 건강을 완전히 복원했습니다.","Полностью восполняет\nздоровье стикмена","Hoàn toàn phục hồi sức khỏe của stickman"));
			languages.Add("Strength Booster Desc",new SlLanguage("Increase stickman's strength in 2 times","スティックマンの強さを2倍に増やす","2 번에 막대기의 힘을 올리십시오.","Увеличивает силу стикмена в 2 раза","Tăng sức mạnh stickman trong 2 lần"));
			languages.Add("Kill Booster Desc",new SlLanguage("Kills the enemy stickman","敵のスティックマンを殺す","적 봉쇄자를 죽인다.","Убивает вражеского стикмена","Giết chết kẻ thù stickman"));
			languages.Add("Cost:",new SlLanguage("Cost:","コスト：","비용:","Цена:","Giá:"));

			languages.Add("P1 Stickman:", new SlLanguage("P1 Stickman:", "P1 Stickman:", "P1 Stickman:", "И1 Стикмен:", "P1 Stickman:"));
			languages.Add("P2 Stickman:", new SlLanguage("P2 Stickman:", "P2 Stickman:", "P2 Stickman:", "И2 Стикмен:", "P2 Stickman:"));

			// Keys in this group and the two after it end with a colon, while their first-position
			// texts do not, as with "Sword:" holding "Sword". The key with the colon is the one
			// that must be looked up.
			languages.Add("Simple:",new SlLanguage("Simple","","","Простой",""));
			languages.Add("Angry:",new SlLanguage("Angry","","","Сердитый",""));
			languages.Add("Cop:",new SlLanguage("Cop","","","Коп",""));
			languages.Add("Thief:",new SlLanguage("Thief","","","вор",""));
			languages.Add("Viking:",new SlLanguage("Viking","","","Викинг",""));
			languages.Add("Ninja:",new SlLanguage("Ninja","","","Ниндзя",""));

			languages.Add("None:",new SlLanguage("None","","","Нет",""));
			languages.Add("Stick:",new SlLanguage("Stick","","","Палка",""));
			languages.Add("Pistol:",new SlLanguage("Pistol","","","Пистолет",""));
			languages.Add("Sword:",new SlLanguage("Sword","","","Меч",""));
			languages.Add("Baton:",new SlLanguage("Baton","","","Дубинка",""));
			languages.Add("Dagger:",new SlLanguage("Dagger","","","Кинжал",""));
			languages.Add("Boxing:",new SlLanguage("Boxing","","","Бокс",""));
			languages.Add("Axe:",new SlLanguage("Axe","","","Топор",""));
			languages.Add("Hammer:",new SlLanguage("Hammer","","","Молот",""));
			languages.Add("Nunchunks:",new SlLanguage("Nunchunks","","","Нунчаки",""));

			languages.Add("Origin:",new SlLanguage("Origin","","","Простая",""));
			languages.Add("SideSpikes:",new SlLanguage("SideSpikes","","","Шипы 1",""));
			languages.Add("TopBotSpikes:",new SlLanguage("TopBotSpikes","","","Шипы 2",""));
			languages.Add("FullSpikes:",new SlLanguage("FullSpikes","","","Шипы 3",""));

			languages.Add("P1 Left Arm:",new SlLanguage("P1 Left Arm:","","","И1 Лев. Рука:",""));
			languages.Add("P1 Right Arm:",new SlLanguage("P1 Right Arm:","","","И1 Прав. Рука:",""));
			languages.Add("P2 Left Arm:",new SlLanguage("P2 Left Arm:","","","И2 Лев. Рука:",""));
			languages.Add("P2 Right Arm:",new SlLanguage("P2 Right Arm:","","","И2 Прав. Рука:",""));

			languages.Add("Arena:",new SlLanguage("Arena:","","","Арена:",""));

			languages.Add("Particles:",new SlLanguage("Particles:","","","Частицы:",""));
			languages.Add("Sounds:",new SlLanguage("Sounds:","","","Звуки:",""));
			languages.Add("Music:",new SlLanguage("Music:","","","Музыка:",""));
			languages.Add("Joystick Side:",new SlLanguage("Joystick Side:","","","Джойстик:",""));
			languages.Add("Language:",new SlLanguage("Language:","","","язык:",""));

			languages.Add("Left",new SlLanguage("Left","","","Слева",""));
			languages.Add("Right",new SlLanguage("Right","","","Справа",""));

			languages.Add("On",new SlLanguage("On","","","вкл",""));
			languages.Add("Off",new SlLanguage("Off","","","выкл",""));

			languages.Add("ExitDesc",new SlLanguage("Do you really want to exit the game?","","","Хочешь покинуть игру?",""));
			languages.Add("Exit Game",new SlLanguage("Exit Game","","","Покинуть Игру",""));

			languages.Add("DAILY REWARD",new SlLanguage("DAILY REWARD","","","ЕЖЕДНЕВНЫЙ ПРИЗ",""));
			// Each key joins the amount and the day number. For example, "1001 day" is 100
			// followed by "1 day", and its text puts them on two lines as "100\n1 day"; likewise
			// "10004 day" becomes "1000\n4 day".
			languages.Add("1001 day",new SlLanguage("100\n1 day","","","100\n1 день",""));
			languages.Add("2502 day",new SlLanguage("250\n2 day","","","250\n2 день",""));
			languages.Add("5003 day",new SlLanguage("500\n3 day","","","500\n3 день",""));
			languages.Add("10004 day",new SlLanguage("1000\n4 day","","","1000\n4 день",""));
			languages.Add("20005 day",new SlLanguage("2000\n5 day","","","2000\n5 день",""));
			languages.Add("COLLECT",new SlLanguage("COLLECT","","","ЗАБРАТЬ",""));

			languages.Add("Tutor", new SlLanguage("Use joystick to move\nstickman's head","","","Используй джойстик для\nуправления головой стикмена",""));
			languages.Add("DON'T SHOW AGAIN", new SlLanguage("DON'T SHOW AGAIN","","","НЕ ПОКАЗЫВАТЬ",""));

			languages.Add("KillThemAll", new SlLanguage("Kill all enemies","","","Убить всех врагов",""));
			languages.Add("NoBoosters", new SlLanguage("Don't use any booster","","","Без бустеров",""));
			// These texts are fragments that keep exactly the spacing written here, such as the
			// trailing space of "Complete in ".
			languages.Add("HealthLeft", new SlLanguage("% health left","","","% здоровья",""));
			languages.Add("Complete in", new SlLanguage("Complete in ","","","Завершить за ",""));
			languages.Add("NSeconds", new SlLanguage("seconds","","","сек",""));
			languages.Add("Hold on", new SlLanguage("Hold on","","","Продержаться",""));
			languages.Add("enemies", new SlLanguage("enemies","","","врагов",""));

			languages.Add("Go!", new SlLanguage("Go","","","ВПЕРЕД",""));

			// "GameCampaign" ends with a newline and "COMPLETED!" begins with one, so each keeps
			// its line break at that edge of the stored text.
			languages.Add("GameCampaign",new SlLanguage("CAMPAIGN\n","","","КОМПАНИЯ\n",""));
			languages.Add("COMPLETED!", new SlLanguage("\nIS COMPLETED!","","","\nЗАВЕРШЕНА!",""));
			languages.Add("WIN!", new SlLanguage("WIN","","","ВЫИГРАТЬ",""));
			languages.Add("LOSE!", new SlLanguage("LOSE","","","ПОРАЖЕНИЕ",""));
		}
	}

	/// <summary>
	/// One label in five language positions, held as public fields set once by the constructor.
	/// </summary>
	public class SlLanguage
	{
		public string lanenglish;
		public string lanjapan;
		public string lankorea;
		public string lanrussia;
		public string lanvietnam;

		/// <summary>
		/// Parameters fill fields by position: le, lj, lk, lr and lv go to lanenglish, lanjapan,
		/// lankorea, lanrussia and lanvietnam.
		/// </summary>
		public SlLanguage(string le, string lj, string lk, string lr, string lv)
		{
			lanenglish = le;
			lanjapan = lj;
			lankorea = lk;
			lanrussia = lr;
			lanvietnam = lv;
		}

		/// <summary>
		/// Chooses a field by number: 0 gives lanenglish, 1 lanjapan, 2 lankorea, 3 lanrussia and 4
		/// lanvietnam. For example, languages["YES"].getLanguage(3) returns the fourth constructor
		/// argument, "да".
		/// </summary>
		public string getLanguage(int lang)
		{
			if(lang==0)
				return lanenglish;
			else if(lang==1)
				return lanjapan;
			else if(lang==2)
				return lankorea;
			else if(lang==3)
				return lanrussia;
			else if(lang==4)
				return lanvietnam;

			// Any other number, such as -1 or 5, falls through the chain and gets lanenglish, so
			// an index out of range still yields a string.
			return lanenglish;
		}
	}
}
