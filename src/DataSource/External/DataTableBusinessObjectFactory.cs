/*
 * Serves business objects from one in-memory DataTable by calling the requested type's constructor
 * with the table first and the key values after it. Only lookup is supported; New, Clone, Commit
 * and Clear always throw NotSupportedException. The table is held in an internal field that a
 * derived factory can fill in its own constructor, as the CSV factory does after using the
 * parameterless constructor.
 */
using System;
using System.Data;
using System.Reflection;


namespace Prinotra.Ixmedor.DataSource.External
{
	public class DataTableBusinessObjectFactory : IBusinessObjectFactory
	{

		#region Fields
		/// <summary>
		/// Get passes this table on unchanged, so a null table reaches the business object
		/// constructor.
		/// </summary>
		internal DataTable _DataTable = null;

		#endregion 
		
		#region Constructors
		internal DataTableBusinessObjectFactory() { } 

		public DataTableBusinessObjectFactory(DataTable dataTable)
		{
			_DataTable = dataTable;

		} //DataTableBusinessObjectFactory

		#endregion Constructors
		#region Methods
		//-----------------------------------------------------------------
		public TBusinessObject New<TBusinessObject>() where TBusinessObject : IBusinessObject
		{
			throw new NotSupportedException();
		} // New

		//-----------------------------------------------------------------
		public TBusinessObject Clone<TBusinessObject, F>(F businessObject)
			where TBusinessObject : IBusinessObject
			where F : IBusinessObject
		{
			throw new NotSupportedException();
		} // Clone


		//-----------------------------------------------------------------
		public TBusinessObject Get<TBusinessObject>(object[] keys) 
			where TBusinessObject : IBusinessObject
		{
			TBusinessObject businessObject = default(TBusinessObject);

			// Get the type of business object requested
			Type type = typeof(TBusinessObject);

			// Create constructor params
			// Insert data table param before the key params
			object[] paramList = new object[keys.Length + 1];
			// Example: keys {42, "A"} become constructor arguments {table, 42, "A"}, so the
			// business object type needs a constructor that takes the table followed by parameters
			// matching the keys.
			paramList[0] = _DataTable;
			keys.CopyTo(paramList, 1);

			try
			{
				// Create the business object with the given datarow and keys
				businessObject = (TBusinessObject) 
					Activator.CreateInstance(type, paramList);
			}
			catch (MissingMemberException)
			{
				throw new InvalidBusinessObjectKeyException(type, keys.GetType());
			}
			catch (TargetInvocationException e)
			{
				// The constructor's own failure, a does-not-exist one included, reaches the caller.
				if (e.InnerException != null)
				{
					throw e.InnerException;
				}
			}
			
			return businessObject;
		} // Get

		//-----------------------------------------------------------------
		public TBusinessObject Get<TBusinessObject>(object key)
			where TBusinessObject : IBusinessObject
		{
			TBusinessObject businessObject = default(TBusinessObject);

			// Get the type of business object requested
			Type type = typeof(TBusinessObject);

			try
			{
				// Create the business object with the given datarow and keys
				businessObject = (TBusinessObject) 
					Activator.CreateInstance(type, new object[]{_DataTable, key});
			}
			catch (MissingMemberException)
			{
				// No constructor matched the table-and-key signature; the key's runtime type is
				// reported.
				throw new InvalidBusinessObjectKeyException(type, key.GetType());
			}
			catch (TargetInvocationException e)
			{
				if (e.InnerException != null)
				{
					// As in the array overload, every inner exception from the constructor is
					// rethrown.
					throw e.InnerException;
				}
			}
			
			return businessObject;
		} // Get

		//-----------------------------------------------------------------
		public void Commit()
		{
			throw new NotSupportedException();
		} // Commit

		//-----------------------------------------------------------------
		public void Clear()
		{
			throw new NotSupportedException();
		} // Clear

		#endregion Methods
	}
}
