// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper, Microsoft's data-access helper for
// SQL Server: no SQL Server can be had here, so each call runs the stored procedure on MariaDB
// through MySqlConnector, the values passed in order as the procedure's parameters.
using System.Data;
using MySqlConnector;

namespace Microsoft.ApplicationBlocks.Data
{
    public class SqlHelper
    {
        private static MySqlCommand CreateCommand(string connectionString, string spName, object[] parameterValues)
        {
            MySqlConnection connection = new MySqlConnection(connectionString);
            connection.Open();
            MySqlCommand command = new MySqlCommand(spName, connection);
            command.CommandType = CommandType.StoredProcedure;
            MySqlCommandBuilder.DeriveParameters(command);
            // Fewer values than parameters leave the rest unset here, unlike SqlHelper, which
            // throws ArgumentException when the two counts differ.
            for (int i = 0; i < parameterValues.Length; i++)
            {
                command.Parameters[i].Value = parameterValues[i];
            }
            return command;
        }

        public static IDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
        {
            return CreateCommand(connectionString, spName, parameterValues).ExecuteReader(CommandBehavior.CloseConnection);
        }

        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            using (MySqlCommand command = CreateCommand(connectionString, spName, parameterValues))
            using (command.Connection)
            {
                return command.ExecuteNonQuery();
            }
        }

        public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
        {
            using (MySqlCommand command = CreateCommand(connectionString, spName, parameterValues))
            using (command.Connection)
            {
                DataSet ds = new DataSet();
                new MySqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }
    }
}
