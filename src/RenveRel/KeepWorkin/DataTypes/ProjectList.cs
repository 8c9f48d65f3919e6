using System;
using System.Collections;
using System.Windows.Forms;

namespace RenveRel.KeepWorkin.DataTypes
{
	/// <summary>
	/// Collection of ProjectEntry objects.
	/// </summary>
	public class ProjectList : System.Collections.ICollection
	{
		#region fields
		/// <summary>
		/// Items are untyped. GetAt, GetItemAt, NameForId and IndexOfId cast every item to
		/// ProjectEntry. A null or other item throws there.
		/// </summary>
		private ArrayList arrlProject;		
		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		public ProjectList() 
		{
			arrlProject = new ArrayList();
		}

		#region constructor method implementation
		/// <summary>
		/// Number of objects in the object collection.
		/// </summary>
		public int Count 
		{
			get
			{
				return arrlProject.Count;
			}
		}
		
		/// <summary>
		/// Value indicating whether the ArrayList has a fixed size. 
		/// </summary>
		public bool IsFixedSize 
		{
			get
			{
				return arrlProject.IsFixedSize;
			}
		}
		
		/// <summary>
		/// Value indicating whether the ArrayList is read-only.
		/// </summary>
		public bool IsReadOnly 
		{
			get
			{
				return arrlProject.IsReadOnly;
			}
		}
		
		/// <summary>
		/// Value indicating whether access to the ArrayList is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized 
		{
			get
			{
				return arrlProject.IsSynchronized;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the ArrayList.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return arrlProject.SyncRoot;
			}
		}

		/// <summary>
		/// Adds an object to the end of the ProjectList.
		/// </summary>
		/// <param name="Object">
		/// The Object to be added to the end of the ArrayList. The value can be null.</param>
		public int Add(Object Object)
		{
			// Returns the zero-based index the item was stored at.
			return arrlProject.Add(Object);
		}
		
		/// <summary>
		/// Removes all objects from the ProjectList.
		/// </summary>
		public void Clear()
		{
			arrlProject.Clear();
		}
		
		/// <summary>
		/// Creates a shallow copy of the ProjectList.
		/// </summary>
		/// <returns>A shallow copy of the ProjectList.</returns>
		public object Clone() 
		{
			// Both lists share the same entry objects, so a change made through one shows in the
			// other. Use CopyProjects for independent entries.
			ProjectList myNewCollection = new ProjectList();

			for(int i = 0; i < this.arrlProject.Count; i++ )
			{
				myNewCollection.Add(arrlProject[i]);
			}
						
			return myNewCollection;
		}
		
		/// <summary>
		/// Determines whether an element is in the ProjectList.
		/// </summary>
		/// <param name="item">The Object to locate in the ProjectList. The 
		/// value can be null</param>
		public bool Contains(Object item)
		{
			return arrlProject.Contains(item);
		}
		
		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional Array, 
		/// starting at the specified index of the target array.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			arrlProject.CopyTo(array, index);
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through the ProjectList.
		/// </summary>
		/// <returns>An IEnumerator for the ProjectList.</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return arrlProject.GetEnumerator();
		}
		
		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the 
		/// first occurrence within the ArrayList.
		/// </summary>
		/// <param name="item">The Object to locate in the ArrayList. The value can be null</param>
		/// <returns>The zero-based index of the first occurrence of value within the 
		/// ArrayList, if found; otherwise, -1.</returns>
		public int IndexOf(Object item)
		{
			return arrlProject.IndexOf(item);
		}
		
		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		public ProjectEntry GetAt(int index)
		{
			// Throws ArgumentOutOfRangeException when index is outside 0..Count-1.
			return ((ProjectEntry)arrlProject[index]);
		}
		
		/// <summary>
		/// Copies the elements of a collection to the end of the ArrayList.
		/// </summary>
		/// <param name="c">The ICollection whose elements should be added to the end 
		/// of the ArrayList. The collection itself cannot be null, but it can contain 
		/// elements that are null.</param>
		public void AddRange(ICollection c)
		{
			arrlProject.AddRange(c);
		}
		
		/// <summary>
		/// Inserts an element into the ProjectList at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The Object to insert. The value can be null.</param>
		public void Insert(int index, Object item)
		{
			arrlProject.Insert(index, item);
		}
		
		/// <summary>
		/// Removes the first occurrence of a specific object from the ArrayList.
		/// </summary>
		/// <param name="item">The Object to remove from the ArrayList. The value can be null.</param>
		public void Remove(Object item)
		{
			arrlProject.Remove(item);
		}
		
		/// <summary>
		/// Removes the element at the specified index of the ProjectList.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public void RemoveAt(int index)
		{
			arrlProject.RemoveAt(index);
		}
		#endregion

		#region object specific
		/// <summary>
		/// Get the project name for the specified project id.
		/// </summary>
		public string NameForId(string projectID)
		{		
			// With duplicate ids the first match wins. The comparison is ordinal and
			// case-sensitive.
			for (int kwCount = 0; kwCount < this.arrlProject.Count; kwCount++)
			{
				if((((ProjectEntry)arrlProject[kwCount]).Id == projectID))
				{
					return ((ProjectEntry)arrlProject[kwCount]).Name;
				}
			}
						
			// An unknown id is returned as is, so callers always get a displayable string.
			return projectID;
		} // end of method
		
		/// <summary>
		/// Returns the index of the project with specified id.
		/// </summary>
		public int IndexOfId(string projectID)
		{
			for (int kwCount = 0; kwCount < this.arrlProject.Count; kwCount++)
			{
				if((((ProjectEntry)arrlProject[kwCount]).Id == projectID))
				{
					return kwCount;
				}
			}
						
			// -1 means no project has this id; check for it before using the result as an index.
			return -1;
		} // end of method

		/// <summary>
		/// Gets the project at the specified index.
		/// </summary>
		public ProjectEntry GetItemAt(int index)
		{
			// Same lookup and exceptions as GetAt.
			return ((ProjectEntry)arrlProject[index]);
		}
		#endregion
	} // end of class
} // end of namespace
