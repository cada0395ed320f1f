/*
 * Base class for per-field-type filter editors. It holds the field description and login, and
 * turns the editor controls on a panel into a condition. Is_Null and Is_Not_Null give a
 * NullCondition without reading any control. Other operators read a value from the panel's first
 * control through the virtual ParseValue and wrap it in a Compare.
 */
using System;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using System.Xml.Serialization;
using Excel4Cytetia.Resources;
using Excel4Cytetia.Logic;

namespace Excel4Cytetia.Logic
{
    public class BaseWhereController
    {
        public LoginComponent account;
        public FieldDescription fd { get; set; }

        public delegate bool AllowToAdd();

        public AllowToUpdate _AllowToUpdate { get; set; }
        public Logic.AllowToAdd _AllowToAdd { get; set; }

        public virtual event EventHandler ConditionNew;
        public virtual event EventHandler ConditionUpdate;

        public virtual ICondition GetCondition(Panel pnlWhere, string op)
        {
            var fe = new FieldExpression { FieldName = fd.Name , fieldDisplayName = fd.FullName};
            if (ExtraOperators.Is_Not_Null.Equal(op) || ExtraOperators.Is_Null.Equal(op))
            {
                return new NullCondition() { LeftExpression = fe, OperatorName = op };
            }
            // The base ParseValue throws, so this path works only in a subclass that overrides
            // ParseValue.
            object cmpValue = ParseValue(pnlWhere.Controls[0]);
            // A null value gives a null condition rather than a Compare with no right side.
            if (cmpValue == null)  // user didnt show us the right way
                return null;



            return new Compare
            {
                LeftExpression = fe,
                Operator = op.ToEnum<Operator>(),
                RightExpression = new ConstantExpression { Value = cmpValue }
            };
        }

        /// <summary>
        /// Subclasses override this to read their own editor controls.
        /// </summary>
        public virtual object ParseValue(params Control[] controls)
        {
            throw new NotSupportedException();
        }

    }
}
