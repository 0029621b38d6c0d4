/*
 * Keeps game progress in SQLite through DateBase. Start creates any missing tables, seeds their
 * first rows and loads gold and codes into StaticValue. Each static method opens its own
 * connection with UseMethod.GetDateBase, runs its statements and closes it. Every value passes
 * through UseMethod.DBDateHandle before it is spliced into the SQL text.
 */
using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// 数据库管理：欢迎场景开始时建表（没有才建）并读回用户的金币和激活码，
/// 其他场景通过静态方法保存数据。所有的值都以文本保存
/// </summary>
public class DateBaseManage : MonoBehaviour {

	public static string dataBaseName = "puzzle";//数据库文件名，不含.db
	public static string[] tabInfo = new string[]{"id","code"};//主题表：关卡号0-11，成绩 -1或没有记录为锁定 0开启 1-3星
	public static string tabLevelInfoName = "levelInfo";//主题信息表
	public static string[] tabLevelInfo = new string[]{"name","isOpen","openStyle","useCount"};
	public static string tabUserName = "userInfo";//用户表
	public static string[] tabUser = new string[]{"gold","code"};

	public static int isShowTost = 0;//浏览图片的提示是否显示过

	void Start () {
		DateBase db = UseMethod.GetDateBase(dataBaseName);
		bool isNewLevelInfo = CreateTable(db, tabLevelInfoName, tabLevelInfo);
		// Each row of StaticValue.ClassLevel is a chapter, and a row ends at its first empty name.
		for(int i = 0; i < StaticValue.ClassLevel.GetLength(0); i++){
			for(int j = 0; j < StaticValue.ClassLevel.GetLength(1); j++){
				string name = StaticValue.ClassLevel[i,j];
				if(name == string.Empty){
					break;
				}
				bool isOpen = j == 0 && name.Length == 10;//每章第一个完整的主题默认开启
				// levelInfo rows are written only when levelInfo itself was just created. Each
				// theme's own table is checked on its own.
				if(isNewLevelInfo){
					Insert(db, tabLevelInfoName, new string[]{name, isOpen ? "1" : "0", "0", "1000"});
				}
				if(CreateTable(db, name, tabInfo) && isOpen){
					Insert(db, name, new string[]{"0","0"});//第一关开启
				}
			}
		}
		if(CreateTable(db, tabUserName, tabUser)){
			Insert(db, tabUserName, new string[]{StaticValue.goldNumber.ToString(), StaticValue.codeNumber.ToString()});
		}

		// If userInfo holds several rows, the last one read wins.
		SqliteDataReader reader = db.ExecuteQuery("SELECT * FROM " + tabUserName);
		while(reader.Read()){
			StaticValue.goldNumber = int.Parse(reader.GetString(reader.GetOrdinal("gold")));
			StaticValue.codeNumber = int.Parse(reader.GetString(reader.GetOrdinal("code")));
		}
		db.CloseSqlConnection();
		// GetInt gives 0 when the key was never saved.
		isShowTost = PlayerPrefs.GetInt("isShowTost");
	}

	/// <summary>
	/// 保存金币和激活码
	/// </summary>
	public static void UpdateUserData(){
		DateBase db = UseMethod.GetDateBase(dataBaseName);
		// There is no WHERE, so every row of userInfo is set.
		db.ExecuteQuery("UPDATE " + tabUserName + " SET gold=" + UseMethod.DBDateHandle(StaticValue.goldNumber.ToString()) + ", code=" + UseMethod.DBDateHandle(StaticValue.codeNumber.ToString()));
		db.CloseSqlConnection();
	}

	/// <summary>
	/// 设置关卡成绩，没有记录就添加
	/// </summary>
	public static void UpdateDataBase(string tab, int id, int code){
		DateBase db = UseMethod.GetDateBase(dataBaseName);
		SetCode(db, tab, id, code);
		db.CloseSqlConnection();
	}

	/// <summary>
	/// 开启关卡或保存成绩：没有记录就添加，有就只在成绩更高时更新（星级不会降低）
	/// </summary>
	/// <param name="levelName">关卡全名，如carzzzz_hc_3</param>
	public static void UpdateDataBaseOpenLev(string tab, string levelName, int code){
		// Drops the first 11 characters: "carzzzz_hc_3" gives "3".
		string id = levelName.Substring(11);
		DateBase db = UseMethod.GetDateBase(dataBaseName);
		SqliteDataReader reader = db.SelectWhere(tab, tabInfo, new string[]{"id"}, new string[]{"="}, new string[]{id});
		bool isExist = reader.Read();
		// Stored 2: a new code of 1 changes nothing, while 3 replaces it. The reader is closed
		// before SetCode runs its statements.
		if(!isExist || code > int.Parse(reader.GetString(reader.GetOrdinal("code")))){
			reader.Close();
			SetCode(db, tab, int.Parse(id), code);
		}
		db.CloseSqlConnection();
	}

	/// <summary>
	/// 开启主题
	/// </summary>
	public static void UpdateDataBaseBuyName(string tab, string name){
		DateBase db = UseMethod.GetDateBase(dataBaseName);
		db.ExecuteQuery("UPDATE " + tab + " SET isOpen='1' WHERE name=" + UseMethod.DBDateHandle(name));
		db.CloseSqlConnection();
	}

	static void SetCode(DateBase db, string tab, int id, int code){
		// Deleting first keeps one row per id.
		db.ExecuteQuery("DELETE FROM " + tab + " WHERE id=" + UseMethod.DBDateHandle(id.ToString()));
		Insert(db, tab, new string[]{id.ToString(), code.ToString()});
	}

	static void Insert(DateBase db, string tab, string[] values){
		for(int i = 0; i < values.Length; i++){
			// Wraps the caller's array in place.
			values[i] = UseMethod.DBDateHandle(values[i]);
		}
		db.ExecuteQuery("INSERT INTO " + tab + " VALUES (" + string.Join(",", values) + ")");
	}

	/// <summary>
	/// 表不存在时建表
	/// </summary>
	/// <returns>新建了表返回true</returns>
	static bool CreateTable(DateBase db, string tab, string[] col){
		// Looks in sqlite_master for a table of that name.
		SqliteDataReader reader = db.SelectWhere("sqlite_master", new string[]{"name"}, new string[]{"type","name"}, new string[]{"=","="}, new string[]{"table", tab});
		bool isExist = reader.Read();
		reader.Close();
		if(!isExist){
			// {"id","code"} gives "CREATE TABLE t (id TEXT, code TEXT)".
			db.ExecuteQuery("CREATE TABLE " + tab + " (" + string.Join(" TEXT, ", col) + " TEXT)");
		}
		return !isExist;
	}
}
