/*
 * Adds and edits rows of the plan, group, keyword, idea, phone and highlight kinds, each public
 * method passing its task, key and uuids into the shared BKind helpers (AddRows, EditDefault,
 * EditRows, EditText). New rows are built from clones of a template model, so rows added together
 * never share one object. The library edits write a library item's value into chosen columns and a
 * JSON relation into a second column in the same EditRows pass. Price edits work out each row's
 * new price from its old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Newtonsoft.Json;
using Privonex.shenmaapi.Model;

namespace Editor.BLL.EditorDB
{
    public partial class BPlan
    {
        public static bool Add(TaskCommand aTask, DBKey aKey, MPlan aModel)
        {
            // A plan is added with no parent list, and the one model is wrapped as the only row.
            return AddRows(aTask, aKey, null, new[] { aModel });
        }

        /// <summary>
        /// Each simple edit names its column as a string for EditDefault, so the string must match
        /// the model's property name.
        /// </summary>
        public static bool EditBudget(TaskCommand aTask, DBKey aKey, List<long> aUuids, double aBudget) { return EditDefault(aTask, aKey, aUuids, aBudget, "Budget"); }
        public static bool EditName(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aName) { return EditDefault(aTask, aKey, aUuids, aName, "Name"); }
        public static bool EditShowProb(TaskCommand aTask, DBKey aKey, List<long> aUuids, EShowProb aShowProb) { return EditDefault(aTask, aKey, aUuids, aShowProb, "ShowProb"); }
    }

    public partial class BGroup
    {
        /// <summary> Adds the group under each plan; aNewUuids gets the new groups' uuids. </summary>
        public static bool Add(TaskCommand aTask, DBKey aKey, List<long> aParents, MGroup aModel, ref List<long> aNewUuids)
        {
            // One clone per parent, in the same order, so tGroups[i] is the group added under
            // aParents[i]; a null list gives no clones.
            List<MGroup> tGroups = (aParents ?? new List<long>()).Select(p => Clone(aModel)).ToList();
            // When aParents is null, the && skips Write, so the result is false and aNewUuids
            // becomes empty.
            bool tOk = aParents != null && Write(aKey, (c, t) =>
            {
                for (int i = 0; i < aParents.Count; i++) AddRow(c, t, aParents[i], tGroups[i]);
            });
            // The uuids are read from the clones after the write, one per parent, in parent order.
            aNewUuids = tOk ? tGroups.Select(g => g.UUID).ToList() : new List<long>();
            return tOk;
        }

        public static bool EditPrice(TaskCommand aTask, DBKey aKey, List<long> aUuids, double aPrice) { return EditDefault(aTask, aKey, aUuids, aPrice, "Price"); }
        public static bool EditName(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aName) { return EditDefault(aTask, aKey, aUuids, aName, "Name"); }
        public static bool EditAdPlatformOS(TaskCommand aTask, DBKey aKey, List<long> aUuids, EAdPlatformOS aOS) { return EditDefault(aTask, aKey, aUuids, aOS, "AdPlatformOS"); }
        /// <summary>
        /// Passes the PriceEditModel on to the shared step or limit logic in BKind.EditPrice, not
        /// to the plain set of EditPrice(double).
        /// </summary>
        public static AdvEditResult PriceEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceEditModel aModel) { return EditPrice(aTask, aKey, aUuids, aModel); }
    }

    public partial class BKeyword
    {
        /// <summary> Adds one keyword per word under each group, the rest taken from aModel. </summary>
        public static bool Add(TaskCommand aTask, DBKey aKey, List<long> aParents, List<string> aWords, MKeyword aModel)
        {
            // Each word gets its own clone of aModel with MainColumn set to that word; every other
            // column comes from the template.
            return AddRows(aTask, aKey, aParents, aWords.Select(w => { MKeyword m = Clone(aModel); Set(m, MainColumn, w); return m; }));
        }

        public static bool EditMatchType(TaskCommand aTask, DBKey aKey, List<long> aUuids, EMatchType aMatchType) { return EditDefault(aTask, aKey, aUuids, aMatchType, "MatchType"); }
        public static bool EditVisitUrl(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aUrl) { return EditDefault(aTask, aKey, aUuids, aUrl, "VisitUrl"); }
        public static bool EditPrice(TaskCommand aTask, DBKey aKey, List<long> aUuids, double aPrice) { return EditDefault(aTask, aKey, aUuids, aPrice, "Price"); }
        /// <summary>
        /// Writes MainColumn, the same column that Add fills with each word.
        /// </summary>
        public static bool EditWord(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aWord) { return EditDefault(aTask, aKey, aUuids, aWord, MainColumn); }
        public static AdvEditResult PriceEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceEditModel aModel) { return EditPrice(aTask, aKey, aUuids, aModel); }
    }

    public partial class BIdea
    {
        public static bool EditTitle(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aTitle) { return EditDefault(aTask, aKey, aUuids, aTitle, "Title"); }
        public static bool EditDesc1(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aDesc) { return EditDefault(aTask, aKey, aUuids, aDesc, "Desc1"); }
        public static bool EditVisitUrl(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aUrl) { return EditDefault(aTask, aKey, aUuids, aUrl, "VisitUrl"); }
        public static bool EditShowUrl(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aUrl) { return EditDefault(aTask, aKey, aUuids, aUrl, "ShowUrl"); }
    }

    public partial class BPhone
    {
        /// <summary> Gives the rows the library's phone, and the relation to it. </summary>
        public static bool EditDefault(TaskCommand aTask, DBKey aKey, List<long> aUuids, PhoneLibItem aPhone)
        {
            // The relation list holds one entry, with index 1, for the chosen phone, and is stored
            // in its JSON form.
            string tRelations = JsonConvert.SerializeObject(new List<PhoneLibRelation> { new PhoneLibRelation { phoneId = aPhone.phoneId, index = 1 } });
            // Only the TelPhone column takes the phone, and .Result turns the AdvEditResult into
            // the bool this method returns.
            return EditLib(aTask, aKey, aUuids, new List<string> { "TelPhone" }, aPhone.phone, "PhoneLibRelations", tRelations).Result;
        }

        public static AdvEditResult PhoneEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PhoneEditModel aModel)
        {
            // A null phone is written as "", and the caller's columns and relation string are used
            // as they come.
            return EditLib(aTask, aKey, aUuids, aModel.Coloums, aModel.Phone ?? "", "PhoneLibRelations", aModel.Relation);
        }
    }

    public partial class BHighlight
    {
        /// <summary> Gives the rows the library's logo, and the relation to it. </summary>
        public static bool EditDefault(TaskCommand aTask, DBKey aKey, List<long> aUuids, LogoLibItem aLogo)
        {
            string tRelations = JsonConvert.SerializeObject(new List<ImageLibRelation> { new ImageLibRelation { libId = aLogo.logoId, indexInMaterial = 1 } });
            // Same pattern as the phone: the logo URL goes into LogoImg, and a one-entry relation
            // goes into ImageLibRelations.
            return EditLib(aTask, aKey, aUuids, new List<string> { "LogoImg" }, aLogo.logoUrl, "ImageLibRelations", tRelations).Result;
        }

        public static AdvEditResult LogoEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, LogoEditModel aModel)
        {
            return EditLib(aTask, aKey, aUuids, aModel.Coloums, aModel.Source ?? "", "ImageLibRelations", aModel.Relation);
        }
    }

    public abstract partial class BKind<TModel, TEntity, TKind>
    {
        /// <summary> Gives the rows' columns a library item's value, and the row its relation to the library item. </summary>
        protected static AdvEditResult EditLib(TaskCommand aTask, DBKey aKey, List<long> aUuids, List<string> aColumns, string aValue, string aRelationColumn, string aRelation)
        {
            List<string> tCols = aColumns ?? new List<string>();
            // Every row has each column set to aValue and the relation column set to aRelation,
            // and is reported as changed. The relation column is added to the column list passed
            // to EditRows, so a null aColumns writes only the relation.
            return EditRows(aTask, aKey, aUuids, m => { foreach (string c in tCols) Set(m, c, aValue); Set(m, aRelationColumn, aRelation); return true; }, tCols.Concat(new[] { aRelationColumn }).ToArray());
        }

        public static AdvEditResult ImageEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, ImageEditModel aModel)
        {
            // Every listed column gets ImagePath, or "" when it is null, whatever its old text.
            return EditText(aTask, aKey, aUuids, aModel.Coloums, false, s => aModel.ImagePath ?? "");
        }

        /// <summary>
        /// Sets each row's price: to the value, or up or down by the value in yuan or percent,
        /// held at the limit in that direction (none when not above 0); prices keep two decimals.
        /// </summary>
        protected static AdvEditResult EditPrice(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceEditModel aModel)
        {
            return EditRows(aTask, aKey, aUuids, m =>
            {
                // A null Price counts as 0 before the step is applied.
                double tOld = Convert.ToDouble(Get(m, "Price") ?? 0d);
                double tSign = aModel.Direction == PriceStepDirection.Reduce ? -1 : 1;
                // Example: an old price of 2.00 raised by 10 percent gives 2.20, and an old price
                // of 0.80 reduced by 0.5 yuan gives 0.30. Any other unit sets the price straight
                // to Value.
                double tNew = aModel.Unit == PriceUnit.Percent ? tOld * (1 + tSign * aModel.Value / 100)
                    : aModel.Unit == PriceUnit.Yuan ? tOld + tSign * aModel.Value
                    : aModel.Value;
                // Limits apply only to stepped edits; a direct set is never clamped.
                if (aModel.Unit == PriceUnit.Percent || aModel.Unit == PriceUnit.Yuan)
                {
                    // Example: 2.20 with MaxValue 2.1 becomes 2.1, while a MaxValue of 0 leaves
                    // 2.20.
                    if (aModel.Direction == PriceStepDirection.Raise && aModel.MaxValue > 0) tNew = Math.Min(tNew, aModel.MaxValue);
                    // Example: 0.30 with MinValue 0.5 becomes 0.5.
                    if (aModel.Direction == PriceStepDirection.Reduce && aModel.MinValue > 0) tNew = Math.Max(tNew, aModel.MinValue);
                }
                tNew = Math.Round(tNew, 2);
                // The old price is compared unrounded, so an old 1.234 set to 1.234 rounds to 1.23
                // and still counts as a change. A row whose price is equal afterwards returns
                // false and is not given the new value.
                if (tNew == tOld) return false;
                Set(m, "Price", tNew);
                return true;
            }, "Price");
        }

        protected static T Clone<T>(T aSource) where T : class, new()
        {
            T t = new T();
            // Copies only properties that can be both read and written. Reference-typed values are
            // copied as references, so the clone shares those objects with aSource.
            foreach (var p in Props(typeof(T)).Values) if (p.CanRead && p.CanWrite) p.SetValue(t, p.GetValue(aSource));
            return t;
        }
    }
}
