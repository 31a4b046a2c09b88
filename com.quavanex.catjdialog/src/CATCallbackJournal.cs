using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/**
	 * <exnote>
	 *
	 * Mechanics that handle message exchange between the client
	 * application and the server(s).
	 *
	 * </exnote>
	 */
	public class CATCallbackJournal
	{
		/// <summary>
		/// Process-wide journal: the state is static and shared by all callers.
		/// </summary>
		private static bool _activated;
		/// <summary>
		/// Maps class name to a table that maps method name to its Stats.
		/// </summary>
		private static Hashtable _classes = new Hashtable();

		/**
		 * Return the activation state of the message journal.
		 * @return The Journal Activated state.
		 */
		public static bool isActivated()
		{
			return _activated;
		}

		/**
		 * Set the activation state of the message journal.
		 * @param iMode
		 *            The mode value.
		 * @see #isActivated
		 */
		public static void setActive(bool iMode)
		{
			_activated = iMode;
		}

		/**
		 * @param iClass The class name of the method to add.
		 * @param iMethod The the method name to add.
		 * @param iTime the time spent between the execution of the method.
		 */
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void addStat(System.String iClass, System.String iMethod, long iTime)
		{
			Hashtable classTable = null;
			Stats stats;

			// The method is already synchronized on the type; this lock takes the same monitor
			// again and is reentrant.
			lock(typeof(CATCallbackJournal))
			{
				// class may exist
				classTable = (Hashtable)_classes.get(iClass);
				if (classTable == null)
				{
					// class doesn't exist
					classTable = new Hashtable();

                    // add class to master table
					_classes.put(iClass, classTable);
				}

				// method may exist
				stats = (Stats)classTable.get(iMethod);
				if (stats == null)
				{
					// method doesn't exist
					stats = new Stats();
					// The first call stores its own time with a count of 1; later calls add to
					// both values.
					stats._time  = iTime;
					stats._count = 1;

					// add method to class table
					classTable.put(iMethod, stats);
				}
				else
				{
					// increment count and add time
					stats._count = stats._count + 1;
					// Times accumulate without an overflow check.
					stats._time  = stats._time + iTime;
				}
			}
		}

		/**
		 * Returns the amount of time that has been spent in
		 * callbacks for a given class.
		 *
		 * @param iClass the class name of interest.
		 * @return the total time spent in milliseconds.
		 * 
		 * @see #getTotalTime(String,String)
		 */
		public static long getTotalTime(System.String iClass)
		{
			// The readers do not lock; the Hashtable methods are themselves synchronized.
			Hashtable classTable = (Hashtable)_classes.get(iClass);

			// class doesn't exist
			if (classTable == null)
				return 0L;

			// Sums over all methods of the class, for example 30 ms plus 20 ms gives 50 ms.
			long totalTime = 0L;
			Enumeration methods = classTable.elements();
			while (methods.hasMoreElements())
			{
				Stats stat = (Stats)methods.nextElement();
				totalTime += stat._time;
			}

			return totalTime;
		}

		/**
		 * Returns the amount of time that has been spent in
		 * callbacks for a given method.
		 *
		 * @param iClass the class name of interest.
		 * @param iMethod the method name of interest.
		 * @return the total time spent in milliseconds.
		 * 
		 * @see #getTotalTime(String)
		 */
		public static long getTotalTime(System.String iClass, System.String iMethod)
		{
			Hashtable classTable = (Hashtable)_classes.get(iClass);

			// class doesn't exist
			if (classTable == null)
				return 0L;

			Stats stat = (Stats)classTable.get(iMethod);

			// method doesn't exist so return 0 time spent
			if (stat == null)
				return 0L;

			return stat._time;
		}

		/**
		 * Returns the amount of time that has been invoked in
		 * callbacks for a given class.
		 *
		 * @param iClass the class name of interest.
		 * @return the total times invoked into callbacks.
		 * 
		 * @see #getTotalCount(String,String)
		 */
		public static long getTotalCount(System.String iClass)
		{
			Hashtable classTable = (Hashtable)_classes.get(iClass);

			// class doesn't exist
			if (classTable == null)
				return 0L;

			long totalCount = 0L;
			Enumeration methods = classTable.elements();
			while (methods.hasMoreElements())
			{
				Stats stat = (Stats)methods.nextElement();
				totalCount += stat._count;
			}

			return totalCount;
		}

		/**
		 * Returns the amount of time that a specific method has been invoked in
		 * callbacks.
		 *
		 * @param iClass the class name of interest.
		 * @param iMethod the method name of interest.
		 * @return the total times invoked into callbacks.
		 * 
		 * @see #getTotalCount(String)
		 */
		public static long getTotalCount(System.String iClass, System.String iMethod)
		{
			Hashtable classTable = (Hashtable)_classes.get(iClass);

			// class doesn't exist
			if (classTable == null) {
				return 0L;
			}

			Stats stat = (Stats)classTable.get(iMethod);

			// method doesn't exist
			if (stat == null)
			{
				return 0L;
			}

			return stat._count;
		}

		/**
		 * Get the names of the logged classes
		 * @return an enumeration on a table of strings containing the names of the classes
		 */
		public static Enumeration getClasses()
		{
			// Includes every class added since startup; entries are never removed.
			return _classes.keys();
		}

		/**
		 * Get the names of the logged methods from a class name
		 * @param iClass the class name
		 * @return an enumeration of a Hash table with the methods of the class passed
		 * in parameter. Null if the class does not exist. 
		 */
		public static Enumeration getMethods(System.String iClass)
		{
			Hashtable classTable = (Hashtable)_classes.get(iClass);

			// class doesn't exist
			if (classTable == null)
				return null;

			return classTable.keys();
		}
	}

	/**
	 * Time spent in and number of calls of a callback method.
	 */
	public class Stats
	{
		public long _time;
		public long _count;

		public Stats()
		{
		}
	}
}
