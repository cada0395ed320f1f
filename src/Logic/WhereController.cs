/*
 * Static helpers for the filter panel. GetControler picks an editor controller from a field's type
 * name. GetWhereControls asks that controller for the controls for an operator and lays them out
 * in the panel. GetOperators lists the operators offered for each field type. GetWhereControls
 * also returns the controller through an out parameter, so the caller keeps the same instance that
 * built the controls it will later read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel4Cytetia.CytetiaSvc;
using System.Windows.Forms;
using System.Drawing;

namespace Excel4Cytetia.Logic
{
    public static class WhereController
    {

        /// <summary>
        /// The type name must match exactly. An unknown name falls back to the string controller.
        /// Every controller gets the same field description and account.
        /// </summary>
        public static IWhereController GetControler(FieldDescription fieldDescriptor, LoginComponent account)
        {
            switch (fieldDescriptor.Type)
            {
                case "Date":
                case "DateTime":
                    return new DateWhereController { fd = fieldDescriptor, account = account };
                case "Boolean":
                    return new BooleanWhereController { fd = fieldDescriptor, account = account };
                case "Entity":
                    return new EntityWhereController { fd = fieldDescriptor, account = account };
                case "Long":
                case "Integer":
                case "Double":
                    return new NumberWhereController { fd = fieldDescriptor, account = account };
                case "String":
                    return new StringWhereController { fd = fieldDescriptor, account = account };
                case "Duration":
                    return new DurationWhereController { fd = fieldDescriptor, account = account };
                case "Money":
                    return new MoneyWhereController { fd = fieldDescriptor, account = account };
                default:
                    return new StringWhereController { fd = fieldDescriptor, account = account };
            }
        }

        public static Control[] GetWhereControls(string op, 
            FieldDescription fd, 
            Panel pnlWhere, 
            string EntityName, 
            out IWhereController OutputWhereController,
            LoginComponent account)
        {
            //give the current collection of controls to the controller, and let it mod this list
            IWhereController whereController = GetControler(fd, account);

            // Set before the null-operator check, so the caller gets a controller even when no
            // controls are made.
            OutputWhereController = whereController;

            Control[] controls;
            // Null checks need no input, so the array is empty and the layout loop does not run.
            if (ExtraOperators.Is_Not_Null.Equal(op) || ExtraOperators.Is_Null.Equal(op))
                controls = new Control[0] { };
            else
                controls = whereController.GetWhereControls(op, fd, pnlWhere, EntityName);

            // and start re-organizing from bottom to top, right to left
            int _nextPositionFromLeft = 1;
            // Vertical layout stacks controls from the panel bottom upward with a 2 px gap. For
            // example, a panel of height 100 with controls of heights 20, 13 and 20 puts the last
            // control at y 80, the label at y 65 and the first control at y 43.
            int _nextPositionFromBottom = 0;

            for (int i = 0; i < controls.Length; i++)
            {
                // A field type name with no FieldType member keeps the default, Boolean, and so
                // gets the vertical layout of the string controller that GetControler gave it.
                FieldType fieldType;
                Enum.TryParse(fd.Type, out fieldType);
                PositionType pt = GetPositionType(fieldType);   // fitems are horizontal, controls are vertical
                if (pt == PositionType.Vertical)
                {
                    // The loop walks backwards, so the first control ends up on top.
                    Control ctl = controls[controls.Length - i - 1];
                    int ctlHeight = ctl.Height;
                    _nextPositionFromBottom += ctlHeight;
                    int yval = pnlWhere.Height - _nextPositionFromBottom;
                    ctl.Location = new Point(0, yval);
                    // Every vertical control except the custom date editor is forced to width 163.
                    if (!(ctl is CustomDateCondition))  // just for now, dates have their own width
                        ctl.Width = 163;

                    _nextPositionFromBottom += 2;   // horizontal padding
                    
                }
                if (pt == PositionType.Horizontal)
                {
                    // Horizontal layout runs left to right along the panel bottom, starting at x 1
                    // with 5 px between controls. With widths 100 and 50, the second control
                    // starts at x 106.
                    controls[i].Location = new Point(_nextPositionFromLeft, pnlWhere.Height - controls[i].Height);
                    _nextPositionFromLeft += controls[i].Width + 5;
                }

            }

            return controls;
        }

        public static PositionType GetPositionType(FieldType type)
        {
            switch (type)
            {
                // Entity is the only FieldType laid out horizontally.
                case FieldType.Entity:
                    return PositionType.Horizontal;
                default:
                    return PositionType.Vertical;
            }
        }

        public static string[] GetOperators(FieldDescription fd, string parentEntity)
        {
            // The entity name is used only in the Entity case.
            string eName = QueryComponent.GetEntityNameFromFieldDescriptor(fd, parentEntity, null);
            switch (fd.Type)
            {
                case "Boolean":
                    return new object[]
                    {
                        ExtraOperators.Is_Null.ToString(),
                        ExtraOperators.Is_Not_Null.ToString(),
                        Operator.Equal.ToString(), 
                        Operator.NotEqual.ToString()
                    }.Spacify();

                case "Entity":

                    // For an entity named "user" in any letter case, Me and Not_Me come first.
                    List<object> ops = eName.ToLower() == "user" ? new List<Object>() { ExtraOperators.Me, ExtraOperators.Not_Me } : new List<object>();
                    ops.AddRange(new object[] { ExtraOperators.Blank, ExtraOperators.Non_Blank, ExtraOperators.One_Of });

                    // Not_One_Of is added only when a presentation type is given and it is not
                    // "Other".
                    if (fd.PresentationTypeSpecified && fd.PresentationType != "Other")
                    {
                        ops.Add(ExtraOperators.Not_One_Of);
                    }
                    return ops.Select(o => o.ToString().Spacify()).ToArray();

                case "Date":
                case "DateTime":
                    List<string> entityDateConditions = new List<String>()
                    {
                        ExtraOperators.Is_Null.ToString(),
                        ExtraOperators.Is_Not_Null.ToString(),
                        Operator.Equal.ToString(),
                        Operator.NotEqual.ToString(),
                        Operator.LessThan.ToString(),
                        Operator.GreaterThan.ToString(),
                        Operator.LessThanOrEqual.ToString(),
                        Operator.GreaterThanOrEqual.ToString(),
                        "Between",
                        "Custom Between"
                    };
                    // The cast needs DateRanges to have an int underlying type. Values above 1000
                    // sort by value / 1000 in integer division, so 3000 sorts next to 3. OrderBy
                    // is stable, so ties keep enum order. Each range is added by name after the
                    // fixed operators.
                    foreach (int v in ((int[])Enum.GetValues(typeof(DateRanges))).OrderBy(k=> k > 1000f ? k / 1000 : k))
                    {
                        entityDateConditions.Add(((DateRanges)v).ToString());
                    }
                    return entityDateConditions.ToArray().Spacify();

                // Numeric, Money and Duration fields share null checks and ordering comparisons,
                // with no text-matching operators.
                case "Double":
                case "Integer":
                case "Long":
                case "Money":
                case "Duration":
                    return new object[]
                    {
                        ExtraOperators.Is_Null.ToString(),
                        ExtraOperators.Is_Not_Null.ToString(),
                        Operator.Equal,
                        Operator.NotEqual,
                        Operator.LessThan,
                        Operator.GreaterThan,
                        Operator.LessThanOrEqual,
                        Operator.GreaterThanOrEqual,
                    }.Spacify();

                // Strings add BeginsWith, EndsWith, Contains and DoesNotContain to the numeric
                // list.
                case "String":
                    return new object[]
                    {
                        ExtraOperators.Is_Null.ToString(),
                        ExtraOperators.Is_Not_Null.ToString(),
                        Excel4Cytetia.CytetiaSvc.Operator.Equal,
                        Excel4Cytetia.CytetiaSvc.Operator.NotEqual,
                        Excel4Cytetia.CytetiaSvc.Operator.LessThan,
                        Excel4Cytetia.CytetiaSvc.Operator.GreaterThan,
                        Excel4Cytetia.CytetiaSvc.Operator.LessThanOrEqual,
                        Excel4Cytetia.CytetiaSvc.Operator.GreaterThanOrEqual,
                        Excel4Cytetia.CytetiaSvc.Operator.BeginsWith,
                        Excel4Cytetia.CytetiaSvc.Operator.EndsWith,
                        Excel4Cytetia.CytetiaSvc.Operator.Contains,
                        Excel4Cytetia.CytetiaSvc.Operator.DoesNotContain
                    }.Spacify();
                // Any other type name gets the same list as the numeric types.
                default:
                    return new object[]
                    {
                        ExtraOperators.Is_Null.ToString(),
                        ExtraOperators.Is_Not_Null.ToString(),
                        Excel4Cytetia.CytetiaSvc.Operator.Equal,
                        Excel4Cytetia.CytetiaSvc.Operator.NotEqual,
                        Excel4Cytetia.CytetiaSvc.Operator.LessThan,
                        Excel4Cytetia.CytetiaSvc.Operator.GreaterThan,
                        Excel4Cytetia.CytetiaSvc.Operator.LessThanOrEqual,
                        Excel4Cytetia.CytetiaSvc.Operator.GreaterThanOrEqual
                    }.Spacify();
            }
        }
    }
}
