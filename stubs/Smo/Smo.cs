// Stand-in for SQL Server Management Objects (SMO): the served SMO packages take
// Microsoft.Data.SqlClient's connection, not the System.Data.SqlClient one that pseutil
// passes, so only the two constructors that pseutil calls are kept here.
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        public ServerConnection(SqlConnection sqlConnection)
        {
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(Microsoft.SqlServer.Management.Common.ServerConnection serverConnection)
        {
        }
    }
}
