/*
 * Example caller of the library, doing an upload screen's part: reads a SWIFT CSV file, adapts it
 * as a Form 592 or 593 upload and prints the findings; when there is no ERROR it prints the form,
 * and reconciles a 592 against the NRWS database.
 *
 *     dotnet run --project example -- <592|593> <file.csv>
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using Prinotra.Ixmedor.DataSource;
using Prinotra.Ixmedor.DataSource.External;
using Prinotra.Ixmedor.DataSource.External.Swift592;
using Prinotra.Ixmedor.DataSource.External.Swift593B;
using Prinotra.Ixmedor.Utilities.Csv;

internal static class Program
{
    private static int Main(string[] args)
    {
        // The exit code is 2 for wrong usage and 1 for an unreadable file or a database failure.
        // It is 0 otherwise, including when the adapted file has errors.
        if (args.Length != 2 || (args[0] != "592" && args[0] != "593"))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <592|593> <file.csv>");
            return 2;
        }

        DataTable table;
        try
        {
            using (StreamReader reader = new StreamReader(args[1]))
            {
                table = Parser.Parse(reader);
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is MalformedLineException)
        {
            Console.Error.WriteLine("Cannot read " + args[1] + ": " + e.Message);
            return 1;
        }

        // The same adaptor object is later handed to the reconciler or cast back for its
        // BalanceDue, so it must stay the one that adapted the table.
        IAdaptor adaptor = args[0] == "592" ? (IAdaptor)new Adaptor1023S() : new Adaptor1023R();
        AdaptorResult adapted = adaptor.Adapt(table);
        // This set is shared by both Print calls, so a result printed after adaptation is not
        // printed again if the reconciled collection holds it too.
        HashSet<ValidationResult> shown = new HashSet<ValidationResult>();
        Console.WriteLine("Adapted:");
        Print(adapted.ValidationResults, shown);
        // Any ERROR stops the run here with exit code 0, so the form is never built, printed or
        // reconciled.
        if (adapted.ValidationResults.ErrorCount > 0) return 0;

        DataTableBusinessObjectFactory factory = new DataTableBusinessObjectFactory(adapted.DataTable);
        if (args[0] == "593")
        {
            // Only the form at index 0 is built. The cast holds because choosing 593 made the
            // adaptor an Adaptor1023R above.
            Print(factory.Get<CaForm593>(0), (Adaptor1023R)adaptor);
            return 0;
        }

        CaForm592 form = factory.Get<CaForm592>(0);
        // This prints the amounts as adapted. The lines after reconciliation read the same form
        // object, so they show any amounts the reconciler rewrote.
        Print(form);
        AdaptorResult reconciled;
        try
        {
            // Reconciliation reads the NRWS database, and an NHibernate failure exits with code 1
            // after the adapted form has already been printed.
            reconciled = new Reconciler(form, adaptor).Reconcile();
        }
        catch (NHibernate.HibernateException e)
        {
            Console.Error.WriteLine("Cannot reconcile with the NRWS database: " + e.Message);
            return 1;
        }
        Console.WriteLine("Reconciled:");
        Print(reconciled.ValidationResults, shown);
        // Foreign forms report all four reconciled amounts, while domestic forms report only the
        // balance due.
        if (form.IsForeign)
            Console.WriteLine("  Balance due {0}, overpayment {1}, credit to next year {2}, refund {3}",
                form.ForeignBalanceDue, form.ForeignOverPayment, form.ForeignCreditToNextYear, form.ForeignRefund);
        else
            Console.WriteLine("  Balance due {0}", form.DomesticBalanceDue);
        return 0;
    }

    /// <summary>
    /// Prints the findings not yet shown, then the counts by state.
    /// </summary>
    private static void Print(ValidationResultCollection results, HashSet<ValidationResult> shown)
    {
        foreach (ValidationResult result in results)
        {
            // HashSet.Add returns false for a result already in the set, so only new findings
            // print. The counts below still cover the whole collection.
            if (shown.Add(result)) Console.WriteLine("  " + result);
        }
        Console.WriteLine("  {0} error(s), {1} warning(s), {2} message(s), {3} comment(s)",
            results.ErrorCount, results.WarningCount, results.MessageCount, results.CommentCount);
    }

    private static void Print(CaForm592 form)
    {
        Console.WriteLine("Form 592{0}, tax year {1}, agent {2}, withholding {3}", form.IsForeign ? " (foreign)" : "", form.TaxYear,
            Name(form.WithholdAgent), form.IsForeign ? form.ForeignTotalWithholding : form.DomesticTotalWithholding);
        // ActualCount bounds the loop. ExpectedCount is printed afterwards so a shortfall of 592-B
        // slips shows.
        for (int i = 0; i < form.CaForm592B.ActualCount; i++)
        {
            ICaForm592B slip = form.CaForm592B[i];
            Console.WriteLine("  592-B {0}: income {1}, withheld {2}", Name(slip.Payee), slip.AmountSubjectToWithholding, slip.TaxWithheld);
        }
        Console.WriteLine("  {0} of {1} expected 592-B", form.CaForm592B.ActualCount, form.CaForm592B.ExpectedCount);
    }

    private static void Print(CaForm593 form, Adaptor1023R adaptor)
    {
        Console.WriteLine("Form 593, tax year {0}, agent {1}", form.TaxYear, Name(form.WithholdAgent));
        for (int i = 0; i < form.CaForm593B.ActualCount; i++)
        {
            ICaForm593B sale = form.CaForm593B[i];
            // Spouse and the three lookups may be null and then print as empty text.
            Console.WriteLine("  Seller {0}{1}: parcel {2} {3}, {4}, {5} at {6}, closed {7:d}, withheld {8}",
                Name(sale.Seller), sale.Spouse == null ? "" : " and " + Name(sale.Spouse), sale.ParcelNumber,
                sale.ParcelCounty == null ? "" : sale.ParcelCounty.Name, sale.PropertyAddress,
                sale.PaymentType == null ? "" : sale.PaymentType.Name, sale.WithholdingRate == null ? "" : sale.WithholdingRate.Name,
                sale.ClosingDate, sale.TaxWithheld);
        }
        Console.WriteLine("  Balance due {0}", adaptor.BalanceDue);
    }

    private static string Name(IAccount account)
    {
        // With first name F and last name L, type "I" prints "F L" and any other type prints "L
        // F". Trim drops the extra space when either part is empty.
        return account.IndividualOrOther == "I"
            ? (account.Line2FirstName + " " + account.Line1LastName).Trim()
            : (account.Line1LastName + " " + account.Line2FirstName).Trim();
    }
}
