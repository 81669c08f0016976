/*
 * Exposes the accounting operations of the AccountingServices.svc endpoint by implementing
 * IAccountingServices and forwarding each call, with its arguments unchanged, to a WCF channel.
 * Every public operation first calls Open. Open builds a new typed channel factory from the
 * Binding and Endpoint prepared by ClientBase, lets the base attach user credentials to it, and
 * stores a new channel in the client field. The operation then calls through that channel and
 * returns its Results as received. The client field and the inherited ChannelFactory are the state
 * that each Open call replaces.
 */
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using System.Collections.Generic;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class AccountingClient : ClientBase, IAccountingServices
    {
        /// <summary>
        /// Channel proxy for the service. Every Open call overwrites it, so each operation uses the
        /// channel created just before it runs.
        /// </summary>
        private IAccountingServices client;

        public AccountingClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/AccountingServices.svc", Credential)
        {
            this.Open();
        }

        public Results Delete_Accounting_Encashment_Customer(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            // Reopening before each call means every operation runs on a new factory and channel,
            // built from whatever Credential holds at that moment rather than from the one set up
            // in the constructor.
            this.Open();
            return client.Delete_Accounting_Encashment_Customer(deviceId, customerCode, administratorCode, companyCode);
        }

        public Results Delete_Accounting_Encashment_Item(string deviceId, string customerCode, string administratorCode, string numDoc, string dateDoc, string numRif, string dateRif, string companyCode)
        {
            this.Open();
            return client.Delete_Accounting_Encashment_Item(deviceId, customerCode, administratorCode, numDoc, dateDoc, numRif, dateRif, companyCode);
        }

        public Results Delete_Accounting_Payment_Temp(string deviceId, string customerCode, string administratorCode, int id, string companyCode)
        {
            this.Open();
            return client.Delete_Accounting_Payment_Temp(deviceId, customerCode, administratorCode, id, companyCode);
        }

        public Results Get_Accounting_Encashment_List(string deviceId, string customerCode, string administratorCode, string numDoc, string dateDoc, bool onlyPayment, bool loadExpandAll, string companyCode)
        {
            this.Open();
            return client.Get_Accounting_Encashment_List(deviceId, customerCode, administratorCode, numDoc, dateDoc, onlyPayment, loadExpandAll, companyCode);
        }

        public Results Get_Accounting_Notes(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            this.Open();
            return client.Get_Accounting_Notes(deviceId, customerCode, administratorCode, companyCode);
        }

        public Results Get_Accounting_Payments_Temp(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            this.Open();
            return client.Get_Accounting_Payments_Temp(deviceId, customerCode, administratorCode, companyCode);
        }

        public Results Get_Statement_Details(string deviceId, string CustomerCode, string AdministratorCode, string NumRif, string DateRif, string companyCode)
        {
            this.Open();
            return client.Get_Statement_Details(deviceId, CustomerCode, AdministratorCode, NumRif, DateRif, companyCode);
        }

        /// <summary>
        /// Hides ClientBase.Open with new, so this version runs only when called through an
        /// AccountingClient reference. The order matters: the factory must exist before base.Open,
        /// which casts and edits ChannelFactory. Credentials must also be attached before
        /// CreateChannel opens the factory.
        /// </summary>
        public new void Open()
        {
            ChannelFactory = new ChannelFactory<IAccountingServices>(Binding, Endpoint);
            base.Open();
            // The cast back to the generic type is needed because ClientBase stores ChannelFactory
            // as object.
            client = ((ChannelFactory<IAccountingServices>)ChannelFactory).CreateChannel();
        }

        /// <summary>
        /// Payment choices and residual amounts travel as strings and are passed on here without
        /// parsing or checks.
        /// </summary>
        public Results Save_Accounting_Encashment_Item(string deviceId, string customerCode, string customerCodeFilter, string administratorCode, string numRif, string dateRif, string pay_Type_Net_Gross, string pay_Type_Down_Balance, string pay_Down, string residualCrossAmount, string residualNetAmount, string residualWithholdingTax, string assessable, string companyCode)
        {
            this.Open();
            return client.Save_Accounting_Encashment_Item(deviceId, customerCode, customerCodeFilter, administratorCode, numRif, dateRif, pay_Type_Net_Gross, pay_Type_Down_Balance, pay_Down, residualCrossAmount, residualNetAmount, residualWithholdingTax, assessable, companyCode);
        }

        /// <summary>
        /// The whole statement list goes to the service in one call, passed on exactly as the
        /// caller built it.
        /// </summary>
        public Results Save_Accounting_Encashment_Items_PayAll(string deviceId, string customerCode, string customerCodeFilter, string administratorCode, List<Accounting_Encashment_Customer_Statement_Details> statements, string companyCode)
        {
            this.Open();
            return client.Save_Accounting_Encashment_Items_PayAll(deviceId, customerCode, customerCodeFilter, administratorCode, statements, companyCode);
        }

        public Results Save_Accounting_Notes(string deviceId, string customerCode, string administratorCode, string notes, string companyCode)
        {
            this.Open();
            return client.Save_Accounting_Notes(deviceId, customerCode, administratorCode, notes, companyCode);
        }

        public Results Save_Accounting_Payments_Temp(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            this.Open();
            return client.Save_Accounting_Payments_Temp(deviceId, customerCode, administratorCode, companyCode);
        }

        /// <summary>
        /// photoData, amount and the cheque fields are forwarded untouched. The reader quotas
        /// raised to int.MaxValue in ClientBase let long string content through.
        /// </summary>
        public Results Save_Accounting_Payment_Temp(string deviceId, string customerCode, string administratorCode, int id, string amount, string note, string bankCheck_Number, string bankCheck_Date, string photoData, int paymentType, string companyCode)
        {
            this.Open();
            return client.Save_Accounting_Payment_Temp(deviceId, customerCode, administratorCode, id, amount, note, bankCheck_Number, bankCheck_Date, photoData, paymentType, companyCode);
        }

        public Results Verify_Payment_Temp(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            this.Open();
            return client.Verify_Payment_Temp(deviceId, customerCode, administratorCode, companyCode);
        }
    }
}
