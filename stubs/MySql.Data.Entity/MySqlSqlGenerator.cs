// Stand-in for MySQL Connector/NET's Entity Framework 6 provider (MySql.Data.Entity), which no registry here
// serves: MySQL text for exactly the command trees that StrokeProtocol's queries and saves and EF's own
// initialization and __MigrationHistory table produce. Queries: scan, filter, projection, sort, limit,
// group-by aggregates (Count), is-empty/element sub-queries and the single-row table (Any); scalars: constants,
// parameters, columns, comparisons, AND/OR/NOT, IS NULL, CASE. Modifications: insert (returning the new
// identity), update, delete. Anything else is refused with NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;

namespace MySql.Data.MySqlClient
{
    /// <summary>
    /// Turns EF6 command trees into MySQL text. Queries go through Build and From. These merge
    /// filters, sorts, limits and projections into one Select, and wrap it in a derived table only
    /// where merging would change the rows. Inserts, updates and deletes go through the target
    /// table. Binding variables map to table aliases in _aliases, so Build must record an alias
    /// before Sql reads a column through it. Constants become literals, or, for the update
    /// pipeline, parameters named p0, p1 and so on, which the caller takes from Parameters.
    /// </summary>
    internal sealed class MySqlSqlGenerator
    {
        // One SELECT under construction; filters, sorts and limits over it are merged into it.
        private sealed class Select
        {
            public string Columns, From, Where, GroupBy, OrderBy, Limit;
            public string Alias;

            public override string ToString()
            {
                return "SELECT " + (Columns ?? "*") + (From == null ? "" : " FROM " + From)
                    + (Where == null ? "" : " WHERE " + Where) + (GroupBy == null ? "" : " GROUP BY " + GroupBy)
                    + (OrderBy == null ? "" : " ORDER BY " + OrderBy) + (Limit == null ? "" : " LIMIT " + Limit);
            }
        }

        private readonly bool _constantsAsParameters;
        private readonly Dictionary<string, string> _aliases = new Dictionary<string, string>();
        private string _target; // variable of the table an insert/update/delete changes: its columns go unqualified
        private int _aliasCount;

        public readonly List<MySqlParameter> Parameters = new List<MySqlParameter>();

        // constantsAsParameters: the update pipeline's values go as parameters; queries and migration scripts
        // get literals.
        public MySqlSqlGenerator(bool constantsAsParameters)
        {
            _constantsAsParameters = constantsAsParameters;
        }

        public string Generate(DbCommandTree tree)
        {
            switch (tree.CommandTreeKind)
            {
                case DbCommandTreeKind.Query: return Build(((DbQueryCommandTree)tree).Query).ToString();
                case DbCommandTreeKind.Insert: return Insert((DbInsertCommandTree)tree);
                case DbCommandTreeKind.Update: return Update((DbUpdateCommandTree)tree);
                case DbCommandTreeKind.Delete: return Delete((DbDeleteCommandTree)tree);
            }
            throw new NotSupportedException("MySql.Data.Entity stand-in: command tree " + tree.CommandTreeKind);
        }

        // ---- modifications ----

        private string Insert(DbInsertCommandTree tree)
        {
            var table = Target(tree.Target);
            var sets = tree.SetClauses.Cast<DbSetClause>().ToList();
            var columns = sets.Select(s => ((DbPropertyExpression)s.Property).Property.Name).ToList();
            var values = sets.Select(s => Sql(s.Value)).ToList();
            var sql = "INSERT INTO " + table + " (" + string.Join(", ", columns.Select(Quote)) + ") VALUES (" + string.Join(", ", values) + ")";
            if (tree.Returning == null)
            {
                return sql;
            }
            // The generated key is the one the insert did not set: LAST_INSERT_ID(), if the insert took place.
            var set = (EntitySet)((DbScanExpression)tree.Target.Expression).Target;
            var keys = set.ElementType.KeyMembers.Select(k =>
            {
                var i = columns.IndexOf(k.Name);
                return Quote(k.Name) + " = " + (i < 0 ? "LAST_INSERT_ID()" : values[i]);
            });
            return sql + ";\nSELECT " + Columns(tree.Returning) + " FROM " + table + " WHERE row_count() > 0 AND " + string.Join(" AND ", keys);
        }

        private string Update(DbUpdateCommandTree tree)
        {
            if (tree.Returning != null)
            {
                // Connector/NET's generator reads back store-generated values after an update;
                // this stub refuses such a tree.
                throw new NotSupportedException("MySql.Data.Entity stand-in: update returning store-generated values");
            }
            var table = Target(tree.Target);
            return "UPDATE " + table + " SET " + string.Join(", ", tree.SetClauses.Cast<DbSetClause>().Select(s => Sql(s.Property) + " = " + Sql(s.Value)))
                + " WHERE " + Sql(tree.Predicate);
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            return "DELETE FROM " + Target(tree.Target) + " WHERE " + Sql(tree.Predicate);
        }

        private string Target(DbExpressionBinding target)
        {
            _target = target.VariableName;
            return Quote(TableName(((DbScanExpression)target.Expression).Target));
        }

        // ---- queries ----

        private Select Build(DbExpression e)
        {
            Select s;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    s = From(filter.Input.Expression, filter.Input.VariableName);
                    var predicate = Sql(filter.Predicate);
                    s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                    return s;
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    s = From(project.Input.Expression, project.Input.VariableName, true);
                    s.Columns = Columns(project.Projection);
                    return s;
                case DbExpressionKind.Sort:
                    var sort = (DbSortExpression)e;
                    s = From(sort.Input.Expression, sort.Input.VariableName);
                    s.OrderBy = string.Join(", ", sort.SortOrder.Select(k => Sql(k.Expression) + (k.Ascending ? "" : " DESC")));
                    return s;
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    s = Build(limit.Argument);
                    if (s.Limit != null)
                    {
                        s = Wrap(s, "_Limit" + ++_aliasCount);
                    }
                    s.Limit = Sql(limit.Limit);
                    return s;
                case DbExpressionKind.GroupBy:
                    var group = (DbGroupByExpression)e;
                    s = From(group.Input.Expression, group.Input.VariableName);
                    _aliases[group.Input.GroupVariableName] = _aliases[group.Input.VariableName];
                    var names = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    var keys = group.Keys.Select(Sql).ToList();
                    s.Columns = string.Join(", ", keys.Concat(group.Aggregates.Select(Aggregate)).Select((c, i) => c + " AS " + Quote(names[i].Name)));
                    s.GroupBy = keys.Count == 0 ? null : string.Join(", ", keys);
                    return s;
                case DbExpressionKind.NewInstance:
                    // { value }: the single-row table EF selects Any() and Count() from.
                    var row = (DbNewInstanceExpression)e;
                    if (row.Arguments.Count == 1)
                    {
                        return new Select { Columns = Sql(row.Arguments[0]) + " AS X" };
                    }
                    break;
            }
            // Joins, apply, set operations and other kinds not handled above are refused here,
            // where Connector/NET's generator translates them.
            throw Unsupported(e);
        }

        // A SELECT whose FROM item, named after the binding variable, gives the rows of e.
        // overLimit: the caller (a projection) keeps the rows, so it may go into a SELECT that has a LIMIT.
        private Select From(DbExpression e, string variable, bool overLimit = false)
        {
            var scan = e as DbScanExpression;
            if (scan != null)
            {
                _aliases[variable] = variable;
                return new Select { From = Quote(TableName(scan.Target)) + " AS " + Quote(variable), Alias = variable };
            }
            var s = Build(e);
            if (s.Columns == null && s.GroupBy == null && (s.Limit == null || overLimit) && s.Alias != null)
            {
                _aliases[variable] = s.Alias; // a filter, sort or limit: same columns, merge (a projection also over a limit)
                return s;
            }
            return Wrap(s, variable);
        }

        private Select Wrap(Select inner, string alias)
        {
            _aliases[alias] = alias;
            return new Select { From = "(" + inner + ") AS " + Quote(alias), Alias = alias };
        }

        private string Columns(DbExpression projection)
        {
            var row = projection as DbNewInstanceExpression;
            var rowType = projection.ResultType.EdmType as RowType;
            if (row == null || rowType == null)
            {
                return Sql(projection) + " AS X";
            }
            return string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(rowType.Properties[i].Name)));
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = aggregate as DbFunctionAggregate;
            if (function == null || function.Arguments.Count != 1)
            {
                throw new NotSupportedException("MySql.Data.Entity stand-in: aggregate " + aggregate.GetType().Name);
            }
            return function.Function.Name.ToUpperInvariant() + "(" + (function.Distinct ? "DISTINCT " : "") + Sql(function.Arguments[0]) + ")";
        }

        // ---- scalars ----

        private string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    var constant = (DbConstantExpression)e;
                    if (!_constantsAsParameters)
                    {
                        return Literal(constant.Value);
                    }
                    var parameter = Parameter("p" + Parameters.Count, constant.ResultType, constant.Value);
                    Parameters.Add(parameter);
                    return "@" + parameter.ParameterName;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    var variable = property.Instance as DbVariableReferenceExpression;
                    if (variable == null)
                    {
                        break;
                    }
                    return (variable.VariableName == _target ? "" : Quote(_aliases[variable.VariableName]) + ".") + Quote(property.Property.Name);
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Not: return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull: return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.IsEmpty: return "(NOT EXISTS (" + Build(((DbIsEmptyExpression)e).Argument) + "))";
                case DbExpressionKind.Element: return "(" + Build(((DbElementExpression)e).Argument) + ")";
                case DbExpressionKind.Case:
                    var c = (DbCaseExpression)e;
                    return "CASE" + string.Concat(c.When.Select((w, i) => " WHEN " + Sql(w) + " THEN " + Sql(c.Then[i])))
                        + (c.Else is DbNullExpression ? "" : " ELSE " + Sql(c.Else)) + " END";
            }
            // Function calls, arithmetic, casts and LIKE also end here with NotSupportedException,
            // unlike in Connector/NET.
            throw Unsupported(e);
        }

        private string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Sql(b.Left) + op + Sql(b.Right) + ")";
        }

        private static Exception Unsupported(DbExpression e)
        {
            return new NotSupportedException("MySql.Data.Entity stand-in: no SQL for expression " + e.ExpressionKind);
        }

        // ---- shared helpers ----

        public static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        public static string TableName(EntitySetBase set)
        {
            var entitySet = set as EntitySet;
            return entitySet != null && entitySet.Table != null ? entitySet.Table : set.Name;
        }

        public static string Literal(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is string) return "'" + ((string)value).Replace("\\", "\\\\").Replace("'", "''") + "'";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'";
            var bytes = value as byte[];
            if (bytes != null) return bytes.Length == 0 ? "''" : "0x" + BitConverter.ToString(bytes).Replace("-", "");
            if (value is int || value is long || value is short || value is byte || value is decimal || value is double || value is float)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            throw new NotSupportedException("MySql.Data.Entity stand-in: no literal for " + value.GetType());
        }

        public static MySqlParameter Parameter(string name, TypeUsage type, object value)
        {
            // Named without "@": EF finds a store parameter by the name of its own parameter.
            var parameter = new MySqlParameter(name, value ?? DBNull.Value);
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: parameter.DbType = DbType.Boolean; break;
                case PrimitiveTypeKind.Int32: parameter.DbType = DbType.Int32; break;
                case PrimitiveTypeKind.DateTime: parameter.DbType = DbType.DateTime; break;
                case PrimitiveTypeKind.String: parameter.DbType = DbType.String; break;
                case PrimitiveTypeKind.Binary: parameter.DbType = DbType.Binary; break;
            }
            return parameter;
        }
    }
}
