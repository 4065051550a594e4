using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
	/// <summary>
	/// チェックがつけられたアイテムを表すクラス
	/// </summary>
	/// <typeparam name="KeyType">表示に使われるラベル</typeparam>
	/// <typeparam name="ValueType">値</typeparam>
	public class CheckedListItem<KeyType, ValueType> {
		public KeyType Key;
		public ValueType Value;
		public bool CheckState;

		public CheckedListItem() { }
		public CheckedListItem( KeyType key, ValueType value, bool checkState ) {
			this.Key = key;
			this.Value = value;
			this.CheckState = checkState;
		}
		public CheckedListItem( KeyType key, bool checkState )
			: this( key, default(ValueType), checkState ) { }
		public CheckedListItem( KeyType key )
			: this( key, false ) { }
		/// <summary>
		/// The hash comes from Key, so items with equal keys fall into the same bucket. A null key
		/// falls back to the object's own hash.
		/// </summary>
		public override int GetHashCode() {
			if ( Key != null ) {
				return Key.GetHashCode();
			}
			return base.GetHashCode();
		}
		/// <summary>
		/// Items with equal keys are equal, so the set holds one item per key and ContainsKey finds it.
		/// </summary>
		public override bool Equals( object obj ) {
			var other = obj as CheckedListItem<KeyType, ValueType>;
			return other != null && object.Equals( Key, other.Key );
		}
		
	}
	/// <summary>
	/// チェックがついたアイテムのコレクションを表すクラス
	/// </summary>
	/// <typeparam name="KeyType"></typeparam>
	/// <typeparam name="ValueType"></typeparam>
	public class CheckedList<KeyType,ValueType> : HashSet<CheckedListItem<KeyType,ValueType>> {

		/// <summary>
		/// インデクサー
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public CheckedListItem<KeyType, ValueType> this[ KeyType key ] {
			// Linear scan over the set. It returns the first item whose key equals the argument,
			// or null when none does.
			get {
				foreach (var keyValuePair in this) {
					if ( keyValuePair.Key.Equals(key) ) {
						return keyValuePair;
					}
				}
				return null;
			}
		}

		public CheckedList() : base() {
		}
		public CheckedList( IEnumerable<CheckedListItem<KeyType, ValueType>> items )
			: base( items ) {
		}

		/// <summary>
		/// チェックを外す
		/// </summary>
		public void ClearCheck() {
			foreach (var keyValuePair in this) {
				keyValuePair.CheckState = false;
			}
		}
		/// <summary>
		/// チェック情報を反転させる
		/// </summary>
		public void InvertCheck() {
			foreach (var keyValuePair in this) {
				keyValuePair.CheckState = !keyValuePair.CheckState;
			}
		}
		/// <summary>
		/// 全てにチェックを入れる
		/// </summary>
		public void SetCheck() {
			foreach (var item in this) {
				item.CheckState = true;
			}
		}
		/// <summary>
		/// キー一覧とチェック状態を指定すると、一致するキーに対し、チェック状態を反映させる
		/// </summary>
		/// <param name="keys"></param>
		public void SetCheck( IEnumerable<KeyType> keys, bool value ) {
			// A null key list changes nothing. Keys with no matching item are skipped.
			if ( keys == null ) return;
			foreach (var key in keys) {
				if ( this.ContainsKey( key ) ) {
					this[key].CheckState = value;
				}
			}
		}

		/// <summary>
		/// 指定したキーをもつ要素があるかどうかを返す
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool ContainsKey( KeyType key ) {
			return this.Contains( new CheckedListItem<KeyType, ValueType>( key ) );
		}
		/// <summary>
		/// HashSetの定義にあわせてキーの有無を判定する
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Contains( KeyType key ) {
			return ContainsKey( key );
		}

		/// <summary>
		/// チェック中のアイテムのキーを返す
		/// </summary>
		public IEnumerable<KeyType> CheckedItemKeys {
			get {
				// ToList takes a snapshot, so check changes made later do not alter a sequence
				// already returned.
				return (from x in this.AsEnumerable()
							where x.CheckState
							select x.Key).ToList();
			}
			set {
				// All checks are cleared first, so only the given keys end up checked. Given keys
				// that are absent from this list are ignored.
				this.ClearCheck();

				foreach (var key in value) {
					if ( this.ContainsKey( key ) ) {
						this[key].CheckState = true;
					}
				}
			}
		}

		/// <summary>
		/// このチェックボックスのチェック状態を他のチェックボックスに復元する
		/// </summary>
		/// <param name="targetList"></param>
		public void CopyStatusTo( CheckedList<KeyType, ValueType> targetList )
		{
			CopyStatusTo( this, targetList );
		}

		/// <summary>
		/// sourceListのチェック状態をtargetListに復元する
		/// </summary>
		/// <param name="sourceList"></param>
		/// <param name="targetList"></param>
		public static void CopyStatusTo(
			CheckedList<KeyType, ValueType> sourceList,
			CheckedList<KeyType, ValueType> targetList
		)
		{
			// Only the target's own items change. A key checked in the source is checked in the
			// target only if the target also holds it, and everything else in the target is
			// unchecked.
			targetList.CheckedItemKeys = sourceList.CheckedItemKeys;
		}

		/// <summary>
		/// 自分の内容をDataTableに
		/// </summary>
		/// <returns></returns>
		public DataTable ToDataTable() {
			var dtb = new DataTable();

			dtb.Columns.AddRange(new DataColumn[] { 
				new DataColumn("checkstate",typeof(bool)),
				new DataColumn("key",typeof(string))
			});

			DataRow row;
			// Rows follow the set's enumeration order, which is not guaranteed to be insertion
			// order.
			foreach (var item in this) {
				row = dtb.NewRow();
				row["checkstate"] = item.CheckState;
				row["key"] = item.Key;
				dtb.Rows.Add(row);
			}

			return dtb;
		}

	}
}
