// Stand-in for EntityFrameworkExtras.EF6 (not served here): only the attributes that describe a
// stored procedure's parameters and a user-defined table type's columns.
using System;
using System.Data;

namespace EntityFrameworkExtras.EF6
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StoredProcedureAttribute : Attribute
    {
        public StoredProcedureAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class StoredProcedureParameterAttribute : Attribute
    {
        public StoredProcedureParameterAttribute(SqlDbType dataType) { }
        public string ParameterName { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UserDefinedTableTypeAttribute : Attribute
    {
        public UserDefinedTableTypeAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class UserDefinedTableTypeColumnAttribute : Attribute
    {
        public UserDefinedTableTypeColumnAttribute(int order) { }
    }
}
