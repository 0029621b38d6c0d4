using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// 数据库连接，所有的值都以文本保存
/// </summary>
public class DateBase {

	private SqliteConnection dbConnection;
	private SqliteCommand dbCommand;
	private SqliteDataReader reader;

	/// <summary>
	/// 打开数据库
	/// </summary>
	/// <param name="connectionString">连接字符串，由UseMethod.GetDateBase给出</param>
	public DateBase(string connectionString){
		dbConnection = new SqliteConnection(connectionString);
		dbConnection.Open();
	}

	/// <summary>
	/// 执行SQL语句
	/// </summary>
	/// <returns>结果</returns>
	/// <param name="sqlQuery">SQL语句</param>
	public SqliteDataReader ExecuteQuery(string sqlQuery){
		dbCommand = dbConnection.CreateCommand();
		dbCommand.CommandText = sqlQuery;
		reader = dbCommand.ExecuteReader();
		return reader;
	}

	/// <summary>
	/// 关闭数据库
	/// </summary>
	public void CloseSqlConnection(){
		if(reader != null){
			reader.Close();
		}
		if(dbCommand != null){
			dbCommand.Dispose();
		}
		dbConnection.Close();
	}

	/// <summary>
	/// 按条件查询：SELECT items FROM tableName WHERE col[0] operation[0] values[0] AND ...
	/// </summary>
	/// <returns>结果</returns>
	public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values){
		string query = "SELECT " + string.Join(", ", items) + " FROM " + tableName + " WHERE ";
		for(int i = 0; i < col.Length; i++){
			query += (i == 0 ? "" : " AND ") + col[i] + operation[i] + UseMethod.DBDateHandle(values[i]);
		}
		return ExecuteQuery(query);
	}
}
