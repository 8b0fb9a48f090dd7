#pragma warning disable 1591

namespace RalleLor.GuardTracker.Import.v122 {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class MyDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class SensorRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableSensor.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.NumberColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string State1 {
                get {
                    try {
                        return ((string)(this[this.tableSensor.State1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'State1\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.State1Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string State2 {
                get {
                    try {
                        return ((string)(this[this.tableSensor.State2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'State2\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.State2Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Descript1 {
                get {
                    try {
                        return ((string)(this[this.tableSensor.Descript1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Descript1\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.Descript1Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Descript2 {
                get {
                    try {
                        return ((string)(this[this.tableSensor.Descript2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Descript2\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.Descript2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectRow ObjectRow {
                get {
                    return ((ObjectRow)(this.GetParentRow(this.Table.ParentRelations["Object_Sensor"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Object_Sensor"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsObjectIDNull() {
                return this.IsNull(this.tableSensor.ObjectIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetObjectIDNull() {
                this[this.tableSensor.ObjectIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableSensor.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableSensor.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsState1Null() {
                return this.IsNull(this.tableSensor.State1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetState1Null() {
                this[this.tableSensor.State1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsState2Null() {
                return this.IsNull(this.tableSensor.State2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetState2Null() {
                this[this.tableSensor.State2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescript1Null() {
                return this.IsNull(this.tableSensor.Descript1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescript1Null() {
                this[this.tableSensor.Descript1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescript2Null() {
                return this.IsNull(this.tableSensor.Descript2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescript2Null() {
                this[this.tableSensor.Descript2Column] = global::System.Convert.DBNull;
            }
        }

    	/// <summary>
    	///Represents strongly named DataRow class.
    	///</summary>
    	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    	public class ObjectRow : global::System.Data.DataRow {
            
            private ObjectDataTable tableObject;

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		internal ObjectRow(global::System.Data.DataRowBuilder rb) : 
    				base(rb) {
    			this.tableObject = ((ObjectDataTable)(this.Table));
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int ObjectID {
    			get {
    				return ((int)(this[this.tableObject.ObjectIDColumn]));
    			}
    			set {
    				this[this.tableObject.ObjectIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int ObjectNumber {
    			get {
    				try {
    					return ((int)(this[this.tableObject.ObjectNumberColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'ObjectNumber\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.ObjectNumberColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Password {
    			get {
    				try {
    					return ((string)(this[this.tableObject.PasswordColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.PasswordColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Name {
    			get {
    				try {
    					return ((string)(this[this.tableObject.NameColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.NameColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Address {
    			get {
    				try {
    					return ((string)(this[this.tableObject.AddressColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Address\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.AddressColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Mobile {
    			get {
    				try {
    					return ((string)(this[this.tableObject.MobileColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Mobile\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.MobileColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Type {
    			get {
    				try {
    					return ((string)(this[this.tableObject.TypeColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.TypeColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool Block {
    			get {
    				try {
    					return ((bool)(this[this.tableObject.BlockColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Block\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.BlockColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Comments {
    			get {
    				try {
    					return ((string)(this[this.tableObject.CommentsColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Comments\' in table \'Object\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableObject.CommentsColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsObjectNumberNull() {
    			return this.IsNull(this.tableObject.ObjectNumberColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetObjectNumberNull() {
    			this[this.tableObject.ObjectNumberColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsPasswordNull() {
    			return this.IsNull(this.tableObject.PasswordColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetPasswordNull() {
    			this[this.tableObject.PasswordColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsNameNull() {
    			return this.IsNull(this.tableObject.NameColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetNameNull() {
    			this[this.tableObject.NameColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsAddressNull() {
    			return this.IsNull(this.tableObject.AddressColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetAddressNull() {
    			this[this.tableObject.AddressColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsMobileNull() {
    			return this.IsNull(this.tableObject.MobileColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetMobileNull() {
    			this[this.tableObject.MobileColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsTypeNull() {
    			return this.IsNull(this.tableObject.TypeColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetTypeNull() {
    			this[this.tableObject.TypeColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsBlockNull() {
    			return this.IsNull(this.tableObject.BlockColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetBlockNull() {
    			this[this.tableObject.BlockColumn] = global::System.Convert.DBNull;
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool IsCommentsNull() {
    			return this.IsNull(this.tableObject.CommentsColumn);
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public void SetCommentsNull() {
    			this[this.tableObject.CommentsColumn] = global::System.Convert.DBNull;
    		}
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SensorRow[] GetSensorRows() {
                if ((this.Table.ChildRelations["Object_Sensor"] == null)) {
                    return new SensorRow[0];
                }
                else {
                    return ((SensorRow[])(base.GetChildRows(this.Table.ChildRelations["Object_Sensor"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Boss2ObjectRow[] GetBoss2ObjectRows() {
                if ((this.Table.ChildRelations["Object_Boss2Object"] == null)) {
                    return new Boss2ObjectRow[0];
                }
                else {
                    return ((Boss2ObjectRow[])(base.GetChildRows(this.Table.ChildRelations["Object_Boss2Object"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Crew2ObjectRow[] GetCrew2ObjectRows() {
                if ((this.Table.ChildRelations["Object_Crew2Object"] == null)) {
                    return new Crew2ObjectRow[0];
                }
                else {
                    return ((Crew2ObjectRow[])(base.GetChildRows(this.Table.ChildRelations["Object_Crew2Object"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EventRow[] GetEventRows() {
                if ((this.Table.ChildRelations["Object_Event"] == null)) {
                    return new EventRow[0];
                }
                else {
                    return ((EventRow[])(base.GetChildRows(this.Table.ChildRelations["Object_Event"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public StateRow[] GetStateRows() {
                if ((this.Table.ChildRelations["Object_State"] == null)) {
                    return new StateRow[0];
                }
                else {
                    return ((StateRow[])(base.GetChildRows(this.Table.ChildRelations["Object_State"])));
                }
            }
    	}
    
    	/// <summary>
    	///Represents strongly named DataRow class.
    	///</summary>
    	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    	public class UserRow : global::System.Data.DataRow {
            
            private UserDataTable tableUser;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUser = ((UserDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    return ((int)(this[this.tableUser.UserIDColumn]));
                }
                set {
                    this[this.tableUser.UserIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FirstName {
                get {
                    try {
                        return ((string)(this[this.tableUser.FirstNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FirstName\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.FirstNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MiddleName {
                get {
                    try {
                        return ((string)(this[this.tableUser.MiddleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MiddleName\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.MiddleNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LastName {
                get {
                    try {
                        return ((string)(this[this.tableUser.LastNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastName\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.LastNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Mobile {
                get {
                    try {
                        return ((string)(this[this.tableUser.MobileColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mobile\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.MobileColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Phone {
                get {
                    try {
                        return ((string)(this[this.tableUser.PhoneColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Phone\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.PhoneColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Address {
                get {
                    try {
                        return ((string)(this[this.tableUser.AddressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Address\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.AddressColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Nickname {
                get {
                    try {
                        return ((string)(this[this.tableUser.NicknameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Nickname\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.NicknameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tableUser.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.PasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool AdminAccess {
                get {
                    try {
                        return ((bool)(this[this.tableUser.AdminAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AdminAccess\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.AdminAccessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFirstNameNull() {
                return this.IsNull(this.tableUser.FirstNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFirstNameNull() {
                this[this.tableUser.FirstNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMiddleNameNull() {
                return this.IsNull(this.tableUser.MiddleNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMiddleNameNull() {
                this[this.tableUser.MiddleNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastNameNull() {
                return this.IsNull(this.tableUser.LastNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastNameNull() {
                this[this.tableUser.LastNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMobileNull() {
                return this.IsNull(this.tableUser.MobileColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMobileNull() {
                this[this.tableUser.MobileColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPhoneNull() {
                return this.IsNull(this.tableUser.PhoneColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPhoneNull() {
                this[this.tableUser.PhoneColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAddressNull() {
                return this.IsNull(this.tableUser.AddressColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAddressNull() {
                this[this.tableUser.AddressColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNicknameNull() {
                return this.IsNull(this.tableUser.NicknameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNicknameNull() {
                this[this.tableUser.NicknameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordNull() {
                return this.IsNull(this.tableUser.PasswordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordNull() {
                this[this.tableUser.PasswordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAdminAccessNull() {
                return this.IsNull(this.tableUser.AdminAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAdminAccessNull() {
                this[this.tableUser.AdminAccessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EventRow[] GetEventRows() {
                if ((this.Table.ChildRelations["User_Event"] == null)) {
                    return new EventRow[0];
                }
                else {
                    return ((EventRow[])(base.GetChildRows(this.Table.ChildRelations["User_Event"])));
                }
            }
    	}
    
    	/// <summary>
    	///Represents strongly named DataRow class.
    	///</summary>
    	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    	public class Boss2ObjectRow : global::System.Data.DataRow {
            
            private Boss2ObjectDataTable tableBoss2Object;

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		internal Boss2ObjectRow(global::System.Data.DataRowBuilder rb) : 
    				base(rb) {
    			this.tableBoss2Object = ((Boss2ObjectDataTable)(this.Table));
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int BossID {
    			get {
    				return ((int)(this[this.tableBoss2Object.BossIDColumn]));
    			}
    			set {
    				this[this.tableBoss2Object.BossIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int ObjectID {
    			get {
    				return ((int)(this[this.tableBoss2Object.ObjectIDColumn]));
    			}
    			set {
    				this[this.tableBoss2Object.ObjectIDColumn] = value;
    			}
    		}
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BossRow BossRow {
                get {
                    return ((BossRow)(this.GetParentRow(this.Table.ParentRelations["Boss_Boss2Object"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Boss_Boss2Object"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectRow ObjectRow {
                get {
                    return ((ObjectRow)(this.GetParentRow(this.Table.ParentRelations["Object_Boss2Object"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Object_Boss2Object"]);
                }
            }
    	}
    
    	/// <summary>
    	///Represents strongly named DataRow class.
    	///</summary>
    	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    	public class Crew2ObjectRow : global::System.Data.DataRow {
            
            private Crew2ObjectDataTable tableCrew2Object;

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		internal Crew2ObjectRow(global::System.Data.DataRowBuilder rb) : 
    				base(rb) {
    			this.tableCrew2Object = ((Crew2ObjectDataTable)(this.Table));
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int CrewID {
    			get {
    				return ((int)(this[this.tableCrew2Object.CrewIDColumn]));
    			}
    			set {
    				this[this.tableCrew2Object.CrewIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int ObjectID {
    			get {
    				return ((int)(this[this.tableCrew2Object.ObjectIDColumn]));
    			}
    			set {
    				this[this.tableCrew2Object.ObjectIDColumn] = value;
    			}
    		}
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectRow ObjectRow {
                get {
                    return ((ObjectRow)(this.GetParentRow(this.Table.ParentRelations["Object_Crew2Object"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Object_Crew2Object"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CrewRow CrewRow {
                get {
                    return ((CrewRow)(this.GetParentRow(this.Table.ParentRelations["Crew_Crew2Object"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Crew_Crew2Object"]);
                }
            }
    	}
    
    	/// <summary>
    	///Represents strongly named DataRow class.
    	///</summary>
    	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    	public partial class EventRow : global::System.Data.DataRow {
            
            private EventDataTable tableEvent;

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		internal EventRow(global::System.Data.DataRowBuilder rb) : 
    				base(rb) {
    			this.tableEvent = ((EventDataTable)(this.Table));
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int EventID {
    			get {
    				return ((int)(this[this.tableEvent.EventIDColumn]));
    			}
    			set {
    				this[this.tableEvent.EventIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public System.DateTime TimeStamp {
    			get {
    				try {
    					return ((global::System.DateTime)(this[this.tableEvent.TimeStampColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'TimeStamp\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.TimeStampColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Text {
    			get {
    				try {
    					return ((string)(this[this.tableEvent.TextColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Text\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.TextColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public bool MasterUser {
    			get {
    				try {
    					return ((bool)(this[this.tableEvent.MasterUserColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'MasterUser\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.MasterUserColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string Transport {
    			get {
    				try {
    					return ((string)(this[this.tableEvent.TransportColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Transport\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.TransportColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int UserID {
    			get {
    				try {
    					return ((int)(this[this.tableEvent.UserIDColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'UserID\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.UserIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string UserInfo {
    			get {
    				try {
    					return ((string)(this[this.tableEvent.UserInfoColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'UserInfo\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.UserInfoColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int ObjectID {
    			get {
    				try {
    					return ((int)(this[this.tableEvent.ObjectIDColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'ObjectID\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.ObjectIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string ObjectInfo {
    			get {
    				try {
    					return ((string)(this[this.tableEvent.ObjectInfoColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'ObjectInfo\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.ObjectInfoColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int BossID {
    			get {
    				try {
    					return ((int)(this[this.tableEvent.BossIDColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'BossID\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.BossIDColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string BossInfo {
    			get {
    				try {
    					return ((string)(this[this.tableEvent.BossInfoColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'BossInfo\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.BossInfoColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public string PDU {
    			get {
    				try {
    					return ((string)(this[this.tableEvent.PDUColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'PDU\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.PDUColumn] = value;
    			}
    		}

    		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    		public int Type {
    			get {
    				try {
    					return ((int)(this[this.tableEvent.TypeColumn]));
    				}
    				catch (global::System.InvalidCastException e) {
    					throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'Event\' is DBNull.", e);
    				}
    			}
    			set {
    				this[this.tableEvent.TypeColumn] = value;
    			}
    		}
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ObjectRow ObjectRow {
                get {
                    return ((ObjectRow)(this.GetParentRow(this.Table.ParentRelations["Object_Event"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Object_Event"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BossRow BossRow {
                get {
                    return ((BossRow)(this.GetParentRow(this.Table.ParentRelations["Boss_Event"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Boss_Event"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UserRow UserRow {
                get {
                    return ((UserRow)(this.GetParentRow(this.Table.ParentRelations["User_Event"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["User_Event"]);
                }
            }
    	}
    }
}

#pragma warning restore 1591
