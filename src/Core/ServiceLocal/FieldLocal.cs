/*
 * Base for the field service: declares the lookups that FieldServices implements, one field
 * record by id and the ids of the fields in use.
 */
using System.Collections.Generic;

namespace Core.ServiceLocal
{
		public abstract class FieldLocal
		{
				public abstract Field getFieldById (int id);

				public abstract List<int> getIDFieldActive ();
		}
}
