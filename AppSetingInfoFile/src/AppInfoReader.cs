/*
 * Saves and loads an AppInfo settings object as XML in a file under the user's ApplicationData
 * folder, using XmlSerializer. AppInfoReadWrite keeps only the file name passed to its
 * constructor. Each save or load makes a new serializer and builds the path by joining that name
 * straight onto the folder path, with no separator added, so the name must begin with a directory
 * separator. AppInfo holds the settings, and its constructor sets every default; the load method
 * also returns those defaults when a file cannot be read.
 */
using System;
using System.IO;
using System.Xml.Serialization;
namespace AppSetingInfoFile
{
	// 正常終了:各関数の戻り値
	// リターンコードが取得できること前提なら️実装が面倒くさいので例外処理を実装
	
	public enum Result {
		/// <summary>
		/// The methods below return SUCCESS on every path that returns; a failed save surfaces as
		/// an exception instead.
		/// </summary>
		SUCCESS = 0,
		FALED = 1
	}
	
	
	// ファイル読み書きクラス
	public class AppInfoReadWrite {
		
		/// <summary>
		/// A new instance is assigned on every save or load, so nothing carries over between calls.
		/// </summary>
		private XmlSerializer _xml;		// 構造体serializeに使う
		private string _filename;
		
		/// <summary>
		/// Only stores the name; no file or directory is touched until a save or load.
		/// </summary>
		public AppInfoReadWrite(string filename) {
			
			_filename = filename;
		}
		
		/// <summary>
		/// Writes the whole object, replacing any existing file because FileMode.Create truncates
		/// it. Example: folder "X" plus name "\Sub\app.config" gives "X\Sub\app.config", and
		/// "X\Sub" is created first if it is absent. Exceptions from creating the directory,
		/// opening the file or serializing are not caught and reach the caller.
		/// </summary>
		public Result AppInfoSaveXML(AppInfo target) {		// AppInfoクラスの構造体情報を書き出し
			_xml = new XmlSerializer(typeof(AppInfo));
			
			string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			dir += _filename;
			//ディレクトリの作成
			string thisDir = Path.GetDirectoryName(dir);
			// The length test skips directory creation when the path has no directory part;
			// CreateDirectory also creates any missing parent levels.
			if (thisDir.Length > 0 && !Directory.Exists(thisDir)){
				Directory.CreateDirectory(thisDir);
			}

			FileStream fs = new FileStream(dir, FileMode.Create);	// 無ければ新規に作る
			_xml.Serialize(fs, target);	// serialize
			fs.Close();
			return Result.SUCCESS;
		}
		
		// AppInfoクラスの構造体情報を読み込み
		public Result appInfoLoadXML(out AppInfo target) {		
			// fs starts as null so the finally block can tell whether the file was ever opened.
			FileStream fs = null;
			
			_xml = new XmlSerializer(typeof(AppInfo));
			
			// Every failure here, such as a missing file, a locked file or malformed XML, is
			// caught. In that case target gets a fresh AppInfo with constructor defaults, and the
			// method still returns SUCCESS, so callers cannot tell a load from a fallback.
			try {
				string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
				path += _filename;
				fs = new FileStream(path, FileMode.Open);
				
				// The serializer runs AppInfo's parameterless constructor first and then applies
				// the properties found in the XML, so elements absent from the file keep their
				// constructor defaults.
				target = (AppInfo)_xml.Deserialize(fs);		// deserialize

			}
			catch {
				target = new AppInfo();

			}
			finally {
				// fs is still null if the FileStream constructor threw, for example when the file
				// does not exist.
				if (null != fs) {
					fs.Close();
				}
			}
			return Result.SUCCESS;
		}
	}
	
	// appinfo.configファイル内部記述クラス
	public class AppInfo {
		
		// パブリック変数定義
		//言語
		private int _languageType;
		/// <summary>
		/// XmlSerializer persists the public get/set properties, so renaming one changes the XML
		/// element name and older files would then load that value as its default.
		/// </summary>
		public int	languageType {
			get {
				return	_languageType;
			}
			set {
				_languageType	= value;
			}
		}
		//onfocusレポート表示
		private bool _onFocusHelp;
		public bool onFocusHelp {
			get {
				return	_onFocusHelp;
			}
			set {
				_onFocusHelp	= value;
			}
		}
		//onfocus　name表示
		private bool _onFocusName;
		public bool onFocusName {
			get{
				return	_onFocusName;
			}
			set {
				_onFocusName	= value;
			}
		}
		//gammma算出タイプ
		private byte _gammaCalibType;
		public byte gammaCalibType {
			get {
				return	_gammaCalibType;
			}
			set {
				_gammaCalibType	= value;
			}
		}
		//gamma切り替え
		private bool _swGamma;
		public bool swGamma {
			get {
				return	_swGamma;
			}
			set {
				_swGamma	= value;
			}
		}
		//カラー切り替え
		private bool _swColor;
		public bool	swColor {
			get {
				return	_swColor;
			}
			set {
				_swColor	= value;
			}
		}
		//値の取得方法
		private bool _getValType;
		public bool	getValType {
			get {
				return	_getValType;
			}
			set {
				_getValType	= value;
			}
		}
		// 黒ズレ補正
		private bool _offsetDarkLevel;
		public bool	offsetDarkLevel {
			get {
				return	_offsetDarkLevel;
			}
			set {
				_offsetDarkLevel	= value;
			}
		}
		
		// 表色系測定のパターン輝度値
		private byte _COLOR_MEASUREVAL;
		/// <summary>
		/// A byte holds 0 to 255; the default 0xE0 is 224.
		/// </summary>
		public byte	colorMeasureLevel {
			get {
				return	_COLOR_MEASUREVAL;
			}
			set {
				_COLOR_MEASUREVAL	= value;
			}
		}
		//Screen Size
		private double _screen_size;
		public double screenSize {
			get {
				return _screen_size;
			}
			set {
				_screen_size	= value;
			}
		}
		//Viewing Distance
		private double _viewing_distance;
		public double viewingDistance {
			get {
				return	_viewing_distance;
			}
			set {
				_viewing_distance	= value;
			}
		}
		//係数行列(9列)
		private double[] _coeff_sensor;
		/// <summary>
		/// The nine values are laid out as a 3×3 matrix, with indices 0, 4 and 8 on the diagonal;
		/// the constructor makes it the identity.
		/// </summary>
		public double[] matrixOfSensor {
			get {
				return	_coeff_sensor;
			}
			set {
				_coeff_sensor	= value;
			}
		}
		//新設定の係数行列
		private double[] _coeff_calc;
		public double[] matrixOfCalc {
			get {
				return	_coeff_calc;
			}
			set {
				_coeff_calc	= value;
			}
		}
		// 環境光補正:有効・無効
		private bool _envMeasureType;
		public bool	envMeasureType{
			get {
				return	_envMeasureType;
			}
			set {
				_envMeasureType	= value;
			}
		}
		// 環境光補正値:ダーク状態
		private double _env_dark;
		public double	envDark {
			get {
				return	_env_dark;
			}
			set {
				_env_dark	= value;
			}
		}
		// 環境光補正値:ブライト状態
		private double _env_bright;
		public double	envBright {
			get {
				return	_env_bright;
			}
			set {
				_env_bright	= value;
			}
		}
		// 通信設定
		// リトライ回数
		private int _TRIALNUM;
		public int trialNum {
			get {
				return	_TRIALNUM;
			}
			set {
				_TRIALNUM	= value;
			}
		}
		// 接続試行回数
		private int _CONNECT_TRIALNUM;
		public int connectTrialNum {
			get {
				return	_CONNECT_TRIALNUM;
			}
			set {
				_CONNECT_TRIALNUM	= value;
			}
		}
		// 接続タイムアウト
		private double _TIMEOUT;
		/// <summary>
		/// The constructor stores 7.5 * 1000, which is 7500.0.
		/// </summary>
		public double timeOut {
			get {
				return	_TIMEOUT;
			}
			set {
				_TIMEOUT	= value;
			}
		}
		// 測色器IPアドレス
		private string _IP_adrs;
		public string	IPAdrs {
			get {
				return	_IP_adrs;
			}
			set {
				_IP_adrs	= value;
			}
		}
		// ポート番号
		private int _portNum;
		public int portNum {
			get {
				return	_portNum;
			}
			set {
				_portNum	= value;
			}
		}
		// バックアップPATH
		private string _backup_path;
		public string	backupPath {
			get {
				return	_backup_path;
			}
			set {
				_backup_path	= value;
			}
		}
		// シリアルナンバーリスト
		private string[] _serial_number;
		/// <summary>
		/// Defaults to ten entries, each "-".
		/// </summary>
		public string[] serialNum {
			get {
				return	_serial_number;
			}
			set {
				_serial_number	= value;
			}
		}
		// 現在のシリアルナンバー
		private int _current_num;
		public int	currentNum {
			get {
				return	_current_num;
			}
			set {
				_current_num	= value;
			}
		}
		// Gammaキャリブレーション用配列
		private bool[] _onInitCalibData;
		/// <summary>
		/// Has the same length (_SN_NUM, ten) as serialNum, and every entry defaults to true.
		/// </summary>
		public bool[] onInitCalibData {
			get {
				return	_onInitCalibData;
			}
			set {
				_onInitCalibData	= value;
			}
		}
		// 定数配列（拡張用）
		// 文字列
		private string _stringA;
		public string	strA {
			get {
				return	_stringA;
			}
			set {
				_stringA	= value;
			}
		}
		private string _stringB;
		public string strB {
			get {
				return	_stringB;
			}
			set {
				_stringB	= value;
			}
		}
		private	string	_stringC;
		public	string	strC {
			get {
				return	_stringC;
			}
			set {
				_stringC	= value;
			}
		}
		
		// ブール値
		private bool	_flagA;
		public	bool	flagA {
			get {
				return	_flagA;
			}
			set {
				_flagA	= value;
			}
		}
		private bool	_flagB;
		public	bool	flagB {
			get {
				return	_flagB;
			}
			set {
				_flagB	= value;
			}
		}
		private bool	_flagC;
		public	bool	flagC {
			get {
				return	_flagC;
			}
			set {
				_flagC	= value;
			}
		}
		
		// 整数値
		private	int		_numA;
		public	int	numberA {
			get {
				return	_numA;
			}
			set {
				_numA	= value;
			}
		}
		private	int		_numB;
		public	int	numberB {
			get {
				return	_numB;
			}
			set {
				_numB	= value;
			}
		}
		private	int		_numC;
		public	int	numberC {
			get {
				return	_numC;
			}
			set {
				_numC	= value;
			}
		}
		
		// 浮動小数点値
		private	double	_numfA;
		public	double	numberfA {
			get {
				return	_numfA;
			}
			set {
				_numfA	= value;
			}
		}
		private	double	_numfB;
		public	double	numberfB {
			get {
				return	_numfB;
			}
			set {
				_numfB	= value;
			}
		}
		private	double	_numfC;
		public	double	numberfC {
			get {
				return	_numfC;
			}
			set {
				_numfC	= value;
			}
		}
		//係数行列default
		private double _COEFF_DEFAULT = 1.0;
		
		// 配列長定数
		private const int _COEFF_LENGTH = 9;
		// シリアルナンバーの履歴数
		private const int _SN_NUM = 10;
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor; it also supplies every value
		/// that a loaded file does not override.
		/// </summary>
		public AppInfo() {	// 初期値セット
			// 表示言語（0 japanese:1 english）
			_languageType = 0;
			// onfocusヘルプ表示
			_onFocusHelp = true;
			// onfocusネーム表示
			_onFocusName = true;
			// gamma算出タイプ
			_gammaCalibType = 0;
			// gamma切り替え
			_swGamma = true;
			// カラー切り替え
			_swColor = true;
			// 値の呼び出し
			_getValType = true;
			// 黒ズレ補正
			_offsetDarkLevel = true;
			// 表色系測定のパターン輝度値
				// 0 ~ 255: 0x00 ~ 0xFF;
			_COLOR_MEASUREVAL = 0xE0;
			// Screen Size
			_screen_size = 100.0;
			// Viewing Distance
			_viewing_distance = 3.74;
			// 係数行列(9列)
			_coeff_sensor = new double[_COEFF_LENGTH];
			_coeff_calc = new double[_COEFF_LENGTH];
			// For i = 0, 4 and 8, both arrays get _COEFF_DEFAULT (1.0) and every other index gets
			// 0.0, giving two identity matrices.
			for (int i = 0; i < _COEFF_LENGTH; i++) {
				switch (i) {
					case 0:
					case 4:
					case 8:
						_coeff_sensor[i] = _COEFF_DEFAULT;
						_coeff_calc[i] = _COEFF_DEFAULT;
						break;
					default:
						_coeff_sensor[i] = 0.0;
						_coeff_calc[i] = 0.0;
						break;				 
				}
			}
			
			// 環境光補正
			_envMeasureType = true;
			// 補正値：ダーク
			_env_dark = 0.0;
			// 補正値：ブライト
			_env_bright = 1.0;
			// IPアドレス
			_IP_adrs = "192.168.0.2";
			// ポートNo.
			_portNum = 20554;
			// The retry count defaults to 3 and the connection-attempt count to 2.
			_TRIALNUM = 3;
			_CONNECT_TRIALNUM = 2;
			// タイムアウト
			_TIMEOUT = 7.5 * 1000;
			// バックアップ先のパス
			_backup_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			// シリアルナンバーのチェック
			_serial_number = new string[_SN_NUM];
			// Fills all ten slots so no serial-number entry is null after construction.
			for (int i = 0; i < _SN_NUM; i++) {
				_serial_number[i] = "-";
			}
			_current_num = 0;
			// 初期調整データチェックボタン
			_onInitCalibData = new bool[_SN_NUM];
			for (int i = 0; i < _SN_NUM; i++) {
				_onInitCalibData[i] = true;
			}
			// 定数配列
			// 文字列
			_stringA = "";
			_stringB = "";
			_stringC = "";
			
			// ブール値
			_flagA = false;
			_flagB = false;
			_flagC = false;
			
			// 整数値
			_numA = 2;
			// 00 is an ordinary integer literal equal to zero.
			_numB = 00;
			_numC = 0;
			
			// 浮動小数点値
			_numfA = 0.0;
			_numfB = 0.0;
			_numfC = 0.0;
		}
	}
}
