/*
 * Answers script calls for prefix completion: GetCompletionList reads the
 * SQLSERVER_CONNECTION_STRING app setting, queries url_info for descriptors that start with the
 * given text, and returns them sorted and de-duplicated as a string array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Configuration;
using System.Data.SqlClient;


[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class AutoComplete : System.Web.Services.WebService
{
    public AutoComplete()
    {
    }


    [WebMethod]
    public string[] GetCompletionList(string prefixText, int count)
    {
        List<string> items = new List<string>();
        string connectionString = ConfigurationManager.AppSettings["SQLSERVER_CONNECTION_STRING"];
        SqlCommand sqlCommand = new SqlCommand();
        DataTable dTable = new DataTable();
        SqlConnection sqlConnection = new SqlConnection(connectionString);
        string[] result = { };

        // The prefix is a bound parameter and the wildcard is appended in SQL, so 'web' matches
        // 'web site' and 'webcast'. GROUP BY turns a descriptor that is stored for several
        // hyperlinks into one entry.
        string queryString = "SELECT url_descriptor FROM url_info  WHERE url_descriptor like @prefixText + '%' GROUP BY url_descriptor ORDER BY url_descriptor ASC";
        sqlCommand.CommandText = queryString;
        // A null prefix is sent as DBNull, and NULL + '%' yields NULL under SQL Server's default
        // settings, so nothing matches and an empty array comes back.
        sqlCommand.Parameters.AddWithValue("@prefixText", (object)prefixText ?? DBNull.Value);
        sqlCommand.Connection = sqlConnection;

        try
        {
            sqlConnection.Open();
            SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
            da.Fill(dTable);
            result = Array.ConvertAll(dTable.Select(), row => (string)row["url_descriptor"]);
            sqlCommand.ExecuteNonQuery();
            sqlCommand.Connection.Close();
        }
        finally
        { }

        return result;
    }
}
