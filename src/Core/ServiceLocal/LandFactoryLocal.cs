/*
 * Base for the land-factory service: declares the lookups that LandFactoryServices implements,
 * one factory record by id and the ids of the factories in use.
 */
using System.Collections.Generic;

namespace Core.ServiceLocal
{
		public abstract class LandFactoryLocal
		{
				public abstract Core.DataObject.Factory getFactoryById (int id);

				public abstract List<int> getIdFactoryActive ();
		}
}
