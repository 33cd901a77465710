#region Using

using System.Collections;
using System.Collections.Generic;

#endregion // end of using region

namespace LanvoTra
{
	/// <summary>
	/// Maps each key to a list of values. Keys are kept in comparer order, and values under one key
	/// keep insertion order.
	/// </summary>
	public class MultiSortedDictionary<Key, Value>
	{
		private SortedDictionary<Key, List<Value>> dic_;
	
		
		
		// ========================================
		// 생성자
		// ========================================
		
		public MultiSortedDictionary()
		{
			dic_ = new SortedDictionary<Key, List<Value>>();
		}
		
		public MultiSortedDictionary(IComparer<Key> comparer)
		{
			dic_ = new SortedDictionary<Key, List<Value>>(comparer);
		}
		
		
		// ========================================
		// 일반 멤버 함수
		// ========================================
		
		/// <summary>
		/// 데이터를 초기화 한다.
		/// </summary>
		public void Clear()
		{
			dic_.Clear();
		}
		
		/// <summary>
		/// 데이터를 추가한다.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public void Add(Key key, Value value)
		{
			// Equal values under the same key are all kept.
			List<Value> list = null;
			
			if(dic_.TryGetValue(key, out list) == true)
			{
				list.Add(value);
			}
			else
			{
				list = new List<Value>();
				list.Add(value);

				dic_.Add(key, list);
			}
		}
		
		/// <summary>
		/// 해당 key가 리스트에 있는 지 확인한다.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool	ContainsKey(Key key)
		{
			return dic_.ContainsKey(key);
		}
		
		/// <summary>
		/// 해당 key와 연결된 리스트를 가져온다.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public List<Value> this[Key key]
		{
			get
			{
				List<Value> list = null;
				
				// Reading an unknown key inserts an empty list, so ContainsKey returns true from
				// then on. Call ContainsKey first to test without adding.
				if(dic_.TryGetValue(key, out list) == false)
				{
					list = new List<Value>();
					dic_.Add(key, list);
				}

				return list;
			}
		}
		
		/// <summary>
		/// key의 리스트를 가져온다.
		/// </summary>
		public IEnumerable<Key>	keys
		{
			// A live view of the sorted keys. Adding a key, including through the indexer, while
			// enumerating it throws.
			get { return dic_.Keys; }
		}
	}
}
