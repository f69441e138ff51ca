using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Reflection;

namespace Pelnomex.Data
{
	/// <summary>
	/// Provider Factory Class to easily create database functionality agnostic code
	/// </summary>
	public class ProviderFactory
	{
		/// <summary>
		/// All four lists are indexed by (int)Provider. Entry n in each list must therefore be the
		/// type for the ProviderType whose value is n, and all lists must keep the same order. A
		/// value with no entry throws ArgumentOutOfRangeException.
		/// </summary>
		private static readonly List<Type> ConnectionTypes = new List<Type> {
			typeof(OleDbConnection),
			typeof(SqlConnection),
            typeof(MySqlConnection),
			typeof(OdbcConnection)
		};
		/// <summary>
		/// Same index rule as ConnectionTypes.
		/// </summary>
		private static readonly List<Type> CommandTypes = new List<Type> {
			typeof(OleDbCommand),
			typeof(SqlCommand),
            typeof(MySqlCommand),
			typeof(OdbcCommand)
		};
		/// <summary>
		/// Same index rule as ConnectionTypes.
		/// </summary>
		private static readonly List<Type> DataAdapterTypes = new List<Type> {
			typeof(OleDbDataAdapter),
			typeof(SqlDataAdapter),
			typeof(MySqlDataAdapter),
			typeof(OdbcDataAdapter)
		};
		/// <summary>
		/// Same index rule as ConnectionTypes.
		/// </summary>
		private static readonly List<Type> DataParameterTypes = new List<Type> {
			typeof(OleDbParameter),
			typeof(SqlParameter),
			typeof(MySqlParameter),
			typeof(OdbcParameter)
		};

		/// <summary>
		/// Provider Type Constructor
		/// </summary>
		/// <param name="provider">ProviderType to use in Factory</param>
		public ProviderFactory(ProviderType provider)
		{
			// Provider can be changed after construction. Each Create call reads it at the moment
			// of the call, so objects made before and after a change belong to different
			// providers.
			Provider = provider;
		}

		/// <summary>
		/// Get or Sets the ProviderType in Use by the Factory
		/// </summary>
		public ProviderType Provider { get; set; }

		#region Connection Methods
		/// <summary>
		/// Creates a new instance of a System.Data.IDbConnection.
		/// </summary>
		/// <returns>A System.Data.IDbConnection.</returns>
		public IDbConnection CreateConnection()
		{
			IDbConnection returnValue = null;
			try
			{
				// Activator wraps any exception thrown inside the provider's constructor in
				// TargetInvocationException. It is unwrapped here so callers see the provider's
				// own message, with the original as InnerException. A missing constructor throws
				// MissingMethodException instead, which is not caught here.
				returnValue = (IDbConnection)Activator.CreateInstance(ConnectionTypes[(int)Provider]);
			}
			catch (TargetInvocationException tie)
			{
				// ReSharper disable once PossibleNullReferenceException
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbConnection.
		/// </summary>
		/// <param name="connectionString">Connection string</param>
		/// <returns>A System.Data.IDbConnection.</returns>
		public IDbConnection CreateConnection(string connectionString)
		{
			IDbConnection returnValue = null;
            object[] args = { connectionString };
			try
			{
				// The provider constructor is picked by matching the runtime types of args. The
				// string goes to the provider's connection-string constructor.
				returnValue = (IDbConnection)Activator.CreateInstance(ConnectionTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}
		#endregion

		#region Command Methods
		/// <summary>
		/// Creates a new instance of a System.Data.IDbCommand object.
		/// </summary>
		/// <returns>A System.Data.IDbCommand object.</returns>
		public IDbCommand CreateCommand()
		{
			IDbCommand returnValue = null;
			try
			{
				// The command has no connection or text yet; both must be set before it runs.
				returnValue = (IDbCommand)Activator.CreateInstance(CommandTypes[(int)Provider]);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbCommand object.
		/// </summary>
		/// <param name="cmdText">CommandText to be Executed</param>
		/// <returns>A System.Data.IDbCommand object.</returns>
		public IDbCommand CreateCommand(string cmdText)
		{
			IDbCommand returnValue = null;
			object[] args = { cmdText };
			try
			{
				// The command has text but no connection, so it cannot execute until Connection is
				// set.
				returnValue = (IDbCommand)Activator.CreateInstance(CommandTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbCommand object.
		/// </summary>
		/// <param name="cmdText">CommandText to be Executed</param>
		/// <param name="connection">System.Data.IDbConnection to be used</param>
		/// <returns>A System.Data.IDbCommand object.</returns>
		public IDbCommand CreateCommand(string cmdText, IDbConnection connection)
		{
			IDbCommand returnValue = null;
			object[] args = { cmdText, connection };
			try
			{
				// connection must be the provider's own connection type, for example SqlConnection
				// for SqlClient. A connection from another provider matches no constructor.
				returnValue = (IDbCommand)Activator.CreateInstance(CommandTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbCommand object.
		/// </summary>
		/// <param name="cmdText">CommandText to be Executed</param>
		/// <param name="connection">System.Data.IDbConnection to be used</param>
		/// <param name="transaction">System.Data.IDbTransaction to be used</param>
		/// <returns>A System.Data.IDbCommand object.</returns>
		public IDbCommand CreateCommand(string cmdText, IDbConnection connection, IDbTransaction transaction)
		{
			IDbCommand returnValue = null;
			object[] args = { cmdText, connection, transaction };
			try
			{
				// transaction must belong to the same provider and be one begun on connection.
				returnValue = (IDbCommand)Activator.CreateInstance(CommandTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}
		#endregion

		#region DataAdapter Methods
		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataAdapter object.
		/// </summary>
		/// <returns>A System.Data.IDbDataAdapter object.</returns>
		public IDbDataAdapter CreateDataAdapter()
		{
			IDbDataAdapter returnValue = null;
			try
			{
				// The adapter has no SelectCommand, so Fill needs one assigned first.
				returnValue = (IDbDataAdapter)Activator.CreateInstance(DataAdapterTypes[(int)Provider]);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataAdapter object.
		/// </summary>
		/// <param name="selectCommand">System.Data.IDbCommand to be used for the Select</param>
		/// <returns>A System.Data.IDbDataAdapter object.</returns>
		public IDbDataAdapter CreateDataAdapter(IDbCommand selectCommand)
		{
			IDbDataAdapter returnValue = null;
            object[] args = { selectCommand };
			try
			{
				// selectCommand must be this provider's command type, or no constructor matches.
				returnValue = (IDbDataAdapter)Activator.CreateInstance(DataAdapterTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataAdapter object.
		/// </summary>
		/// <param name="selectCommandText">CommandText to be used for the Select</param>
		/// <param name="selectConnection">System.Data.IDbConnection to be used</param>
		/// <returns>A System.Data.IDbDataAdapter object.</returns>
		public IDbDataAdapter CreateDataAdapter(string selectCommandText, IDbConnection selectConnection)
		{
			IDbDataAdapter returnValue = null;
			object[] args = { selectCommandText, selectConnection };
			try
			{
				// The adapter uses selectConnection as given and does not take over closing it.
				returnValue = (IDbDataAdapter)Activator.CreateInstance(DataAdapterTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataAdapter object.
		/// </summary>
		/// <param name="selectCommandText">CommandText to be used for the Select</param>
		/// <param name="selectConnectionString">Connection string to be used</param>
		/// <returns>A System.Data.IDbDataAdapter object.</returns>
		public IDbDataAdapter CreateDataAdapter(string selectCommandText, string selectConnectionString)
		{
			IDbDataAdapter returnValue = null;
			object[] args = { selectCommandText, selectConnectionString };
			try
			{
				// Here the adapter builds its own connection from the string when it fills.
				returnValue = (IDbDataAdapter)Activator.CreateInstance(DataAdapterTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}
		#endregion

		#region DataParameter Methods
		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataParameter object.
		/// </summary>
		/// <returns>A System.Data.IDbDataParameter object.</returns>
		public IDbDataParameter CreateDataParameter()
		{
			IDbDataParameter returnValue = null;
			try
			{
				// Name, type and value are all unset; the overloads below fill in what they take.
				returnValue = (IDbDataParameter)Activator.CreateInstance(DataParameterTypes[(int)Provider]);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataParameter object.
		/// </summary>
		/// <param name="parameterName">Name of the System.Data.IDbDataParameter</param>
		/// <param name="value">Value of the System.Data.IDbDataParameter</param>
		/// <returns>A System.Data.IDbDataParameter object.</returns>
		public IDbDataParameter CreateDataParameter(string parameterName, object value)
		{
			IDbDataParameter returnValue = null;
			object[] args = { parameterName, value };
			try
			{
				// value is passed as an object, so the provider works out the parameter's type
				// from the value itself.
				returnValue = (IDbDataParameter)Activator.CreateInstance(DataParameterTypes[(int)Provider], args);
			}
			catch (TargetInvocationException tie)
			{
				throw new SystemException(tie.InnerException.Message, tie.InnerException);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataParameter object.
		/// </summary>
		/// <param name="parameterName">Name of the System.Data.IDbDataParameter</param>
		/// <param name="dataType">DbType of the System.Data.IDbDataParameter</param>
		/// <returns>A System.Data.IDbDataParameter object.</returns>
		public IDbDataParameter CreateDataParameter(string parameterName, DbType dataType)
		{
			// Made through the parameterless constructor, then named and typed. The Value is left
			// unset for the caller.
			IDbDataParameter returnValue = CreateDataParameter();
			if (returnValue != null)
			{
				returnValue.ParameterName = parameterName;
				returnValue.DbType = dataType;
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataParameter object.
		/// </summary>
		/// <param name="parameterName">Name of the System.Data.IDbDataParameter</param>
		/// <param name="dataType">DbType of the System.Data.IDbDataParameter</param>
		/// <param name="size">Size of the System.Data.IDbDataParameter</param>
		/// <returns>A System.Data.IDbDataParameter object.</returns>
		public IDbDataParameter CreateDataParameter(string parameterName, DbType dataType, int size)
		{
			IDbDataParameter returnValue = CreateDataParameter();
			if (returnValue != null)
			{
				returnValue.ParameterName = parameterName;
				returnValue.DbType = dataType;
				// size is passed to IDbDataParameter.Size as given.
				returnValue.Size = size;
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a new instance of a System.Data.IDbDataParameter object.
		/// </summary>
		/// <param name="parameterName">Name of the System.Data.IDbDataParameter</param>
		/// <param name="dataType">DbType of the System.Data.IDbDataParameter</param>
		/// <param name="size">Size of the System.Data.IDbDataParameter</param>
		/// <param name="sourceColumn">SourceColumn of the System.Data.IDbDataParameter</param>
		/// <returns>A System.Data.IDbDataParameter object.</returns>
		public IDbDataParameter CreateDataParameter(string parameterName, DbType dataType, int size, string sourceColumn)
		{
			IDbDataParameter returnValue = CreateDataParameter();
			if (returnValue != null)
			{
				returnValue.ParameterName = parameterName;
				returnValue.DbType = dataType;
				returnValue.Size = size;
				// sourceColumn ties the parameter to a DataTable column, for use when an adapter
				// writes rows back.
				returnValue.SourceColumn = sourceColumn;
			}
			return returnValue;
		}
		#endregion
	}
}
