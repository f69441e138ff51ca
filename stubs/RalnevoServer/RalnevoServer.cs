// Stand-in for the RALNEVO web services that 010_EVTATEC calls (claims, machine id and validation
// file: billing and sign-in services, not rebuilt). It hosts the program's own service contracts on
// this machine (basicHttpBinding, text, no security) under a base address, and keeps its state in
// a data folder:
//   machines.txt      the machine ids and passwords it issued ("id password" per line);
//   errors/, statements/, eligibility/, explanations/
//                     the files served, zipped, by the errors, statement of account, eligibility
//                     and explanation of calculations services;
//   validation/       the validation file;
//   received/         the claim batches sent; claims/ the single claims (SYRA) received.
// Run: RalnevoServer.exe <base address, e.g. http://127.0.0.1:8731/TIP/OP/> <data folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using EVTATEC.ServObtnFichValidB2B;
using EVTATEC.TESTServActivIdMachn;
using EVTATEC.TESTServEchgLotFichDPEntrant;
using EVTATEC.TESTServEchgLotFichDPSortant;
using EVTATEC.TESTServEchgLotFichECSortant;
using EVTATEC.TESTServEchgLotFichErrSortant;
using EVTATEC.TESTServEchgLotFichExplnSortant;
using EVTATEC.TESTServGenerIdMachn;
using EVTATEC.TESTSINGLENMA_RecvrDem;
using Err = EVTATEC.TESTServEchgLotFichErrSortant;
using DP = EVTATEC.TESTServEchgLotFichDPSortant;
using EC = EVTATEC.TESTServEchgLotFichECSortant;
using Expln = EVTATEC.TESTServEchgLotFichExplnSortant;
using Entrant = EVTATEC.TESTServEchgLotFichDPEntrant;

namespace RalnevoServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class RalnevoServer : IServGenerIdMachn, IServActivIdMachn, IServEchgLotFichErrSortant, IServEchgLotFichDPSortant,
        IServEchgLotFichECSortant, IServEchgLotFichExplnSortant, IDestinataireEntrant, IServObtnFichValidB2B, IServGereEchgElctrB2B, IDisposable
    {
        readonly string folder;
        readonly List<ServiceHost> hosts = new List<ServiceHost>();
        readonly Random random = new Random();
        readonly Dictionary<string, string> generated = new Dictionary<string, string>();
        readonly Dictionary<string, string> activations = new Dictionary<string, string>();
        readonly HashSet<string> acknowledgements = new HashSet<string>();
        int exchange;

        public static void Main(string[] args)
        {
            using (RalnevoServer server = new RalnevoServer(args[0], args[1]))
            {
                Console.WriteLine("RALNEVO stand-in at " + args[0] + ", data in " + args[1] + "; Enter stops it.");
                Console.ReadLine();
            }
        }

        public RalnevoServer(string baseAddress, string dataFolder)
        {
            folder = dataFolder;
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            string lots = baseAddress + "OPX_GereEchgInfoPaimt/OPX2_ServEchgLotFichDP_svc/";
            // One host for each contract: Mono's HTTP transport serves one endpoint per host.
            Host(typeof(IServGenerIdMachn), binding, baseAddress + "OPY_InscSuspAgenc/OPY1_ServGenerIdMachn_svc/ServGenerIdMachn.svc");
            Host(typeof(IServActivIdMachn), binding, baseAddress + "OPY_InscSuspAgenc/OPY1_ServActivIdMachn_svc/ServActivIdMachn.svc");
            Host(typeof(IServEchgLotFichErrSortant), binding, lots + "ServEchgLotFichErrSortant.svc");
            Host(typeof(IServEchgLotFichDPSortant), binding, lots + "ServEchgLotFichDPSortant.svc");
            Host(typeof(IServEchgLotFichECSortant), binding, lots + "ServEchgLotFichECSortant.svc");
            Host(typeof(IServEchgLotFichExplnSortant), binding, lots + "ServEchgLotFichExplnSortant.svc");
            Host(typeof(IDestinataireEntrant), binding, lots + "ServEchgLotFichDPEntrant.svc");
            Host(typeof(IServObtnFichValidB2B), binding, baseAddress + "RFP/NPB4_ObtnFichValidB2B_svc/ServObtnFichValidB2B.svc");
            Host(typeof(IServGereEchgElctrB2B), binding, baseAddress + "RFP/NMA5_GereEchgElctrB2B_svc/ServGereEchgElctrB2B.svc");
        }

        void Host(Type contract, BasicHttpBinding binding, string address)
        {
            ServiceHost host = new ServiceHost(this);
            host.AddServiceEndpoint(contract, binding, address);
            host.Open();
            hosts.Add(host);
        }

        public void Dispose()
        {
            foreach (ServiceHost host in hosts)
                host.Close();
        }

        #region machine id and password

        string Secret(string alphabet, int length)
        {
            return new string(Enumerable.Range(0, length).Select(i => alphabet[random.Next(alphabet.Length)]).ToArray());
        }

        Dictionary<string, string> Machines()
        {
            string file = Path.Combine(folder, "machines.txt");
            return (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Select(l => l.Split(' ')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => p[1]);
        }

        void SaveMachine(string id, string password)
        {
            Dictionary<string, string> machines = Machines();
            machines[id] = password;
            File.WriteAllLines(Path.Combine(folder, "machines.txt"), machines.Select(m => m.Key + " " + m.Value));
        }

        /// <summary>
        /// An error in the shape the program reads: param/info_err/Erreurs_DS/Erreurs_DT.
        /// </summary>
        static string Error(string code, string message)
        {
            return new XElement("param", new XElement("info_err", new XElement("Erreurs_DS", new XElement("Erreurs_DT",
                new XElement("Erreur", message), new XElement("CodeErreur", code))))).ToString();
        }

        public void GenererIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse, ref string _strIDMachine, ref string _strMotDePasseMachine)
        {
            if (string.IsNullOrEmpty(_strNoIntervenant) || string.IsNullOrEmpty(_strIDUtilisateur) || string.IsNullOrEmpty(_strMotDePasse))
            {
                _CodeErreur = Error("1001", "Intervenant, utilisateur et mot de passe requis.");
                return;
            }
            _strIDMachine = "M" + _strNoIntervenant + Secret("0123456789", 6);
            _strMotDePasseMachine = Secret("ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789", 12);
            generated[_strIDMachine] = _strMotDePasseMachine;
            _CodeErreur = "";
        }

        public void ConfirmerGenerationIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDUtilisateur, string _strMotDePasse)
        {
            string password;
            if (!generated.TryGetValue(_strIDUtilisateur, out password) || password != _strMotDePasse)
            {
                _CodeErreur = Error("1002", "Identifiant machine inconnu.");
                return;
            }
            generated.Remove(_strIDUtilisateur);
            SaveMachine(_strIDUtilisateur, password);
            _CodeErreur = "";
        }

        public void ActiverIDMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, ref string _strMotDePasseMachine)
        {
            string password;
            if (!Machines().TryGetValue(_strIDMachine, out password) || password != _strAncienMotDePasse)
            {
                _CodeErreur = Error("1003", "Identifiant ou mot de passe machine refusé.");
                return;
            }
            _strMotDePasseMachine = Secret("ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789", 12);
            activations[_strIDMachine] = _strMotDePasseMachine;
            _CodeErreur = "";
        }

        public void ConfirmerActivationIdMachine(ref string _CodeErreur, string _strNoIntervenant, string _strIDMachine, string _strAncienMotDePasse, string _strMotDePasseMachine)
        {
            string password, activated;
            if (!Machines().TryGetValue(_strIDMachine, out password) || password != _strAncienMotDePasse
                || !activations.TryGetValue(_strIDMachine, out activated) || activated != _strMotDePasseMachine)
            {
                _CodeErreur = Error("1004", "Activation inconnue.");
                return;
            }
            activations.Remove(_strIDMachine);
            SaveMachine(_strIDMachine, _strMotDePasseMachine);
            _CodeErreur = "";
        }

        #endregion

        #region files served and received

        string NextExchange()
        {
            return DateTime.Now.ToString("yyyyMMdd") + (++exchange).ToString("0000");
        }

        static string Value(string xml, string element)
        {
            XElement found = XDocument.Parse(xml).Descendants(element).FirstOrDefault();
            return found == null ? "" : found.Value.Trim();
        }

        /// <summary>
        /// The files of the kind's folder as one zip, with its acknowledgement number.
        /// </summary>
        string Lot(string kind, out byte[] zip, out string number)
        {
            string[] files = Directory.Exists(Path.Combine(folder, kind)) ? Directory.GetFiles(Path.Combine(folder, kind)) : new string[0];
            number = NextExchange();
            zip = new byte[0];
            if (files.Length == 0)
                return Error("2001", "Aucun fichier à transmettre.");
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (string file in files)
                        archive.CreateEntryFromFile(file, Path.GetFileName(file));
                }
                zip = stream.ToArray();
            }
            acknowledgements.Add(number);
            return new XElement("param", new XElement("info_err", ""), new XElement("no_accu_recept", number), new XElement("nom_fich", kind + number + ".zip")).ToString();
        }

        /// <summary>
        /// Success for an acknowledgement number this server gave, an error otherwise.
        /// </summary>
        string Correlate(string xml)
        {
            return acknowledgements.Remove(Value(xml, "no_accu_recept")) ? new XElement("param", new XElement("info_err", "")).ToString()
                : Error("2002", "Numéro d'accusé de réception inconnu.");
        }

        public void DemanderLot(ref string _strXmlSortie, ref Err.EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich)
        {
            string number;
            _strXmlSortie = Lot("errors", out _bytContFich, out number);
            _objEnteteRalnevo.NoEchgFich = number;
        }

        public void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref Err.EnteteRALNEVO _objEnteteRalnevo)
        {
            _strXmlSorti = Correlate(_strXmlEntre);
        }

        public void DemanderLot(ref string _strXmlSortie, ref DP.EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich)
        {
            string number;
            _strXmlSortie = Lot("eligibility", out _bytContFich, out number);
            _objEnteteRalnevo.NoEchgFich = number;
        }

        public void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref DP.EnteteRALNEVO _objEnteteRalnevo)
        {
            _strXmlSorti = Correlate(_strXmlEntre);
        }

        public void DemanderLot(ref string _strXmlSortie, ref EC.EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich)
        {
            string number;
            _strXmlSortie = Lot("statements", out _bytContFich, out number);
            _objEnteteRalnevo.NoEchgFich = number;
        }

        public void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref EC.EnteteRALNEVO _objEnteteRalnevo)
        {
            _strXmlSorti = Correlate(_strXmlEntre);
        }

        public void DemanderLot(ref string _strXmlSortie, ref Expln.EnteteRALNEVO _objEnteteRalnevo, ref byte[] _bytContFich)
        {
            string number;
            _strXmlSortie = Lot("explanations", out _bytContFich, out number);
            _objEnteteRalnevo.NoEchgFich = number;
        }

        public void CorrellerDemander(string _strXmlEntre, ref string _strXmlSorti, ref Expln.EnteteRALNEVO _objEnteteRalnevo)
        {
            _strXmlSorti = Correlate(_strXmlEntre);
        }

        public void InitierEnvoi(ref string _strXmlSortie, ref Entrant.EnteteRALNEVO _objEntete)
        {
            _objEntete.NoEchgFich = NextExchange();
            _strXmlSortie = new XElement("param", new XElement("info_err", "")).ToString();
        }

        /// <summary>
        /// Keeps a batch that is a zip holding at least one file, under received/; a batch whose
        /// name was already received is refused.
        /// </summary>
        public void EnvoyerLotFichier(string _strXmlEntree, byte[] _bytContFich, ref string _strXmlSortie, ref Entrant.EnteteRALNEVO _objEntete)
        {
            string name = Path.GetFileName(Value(_strXmlEntree, "nom_fich"));
            try
            {
                using (ZipArchive archive = new ZipArchive(new MemoryStream(_bytContFich), ZipArchiveMode.Read))
                {
                    if (archive.Entries.Count == 0 || name.Length == 0)
                        throw new InvalidDataException("Lot vide.");
                }
            }
            catch (InvalidDataException ex)
            {
                _strXmlSortie = Error("3001", "Lot refusé : " + ex.Message);
                return;
            }
            if (File.Exists(Path.Combine(folder, "received", name)))
            {
                _strXmlSortie = Error("3002", "Lot déjà reçu.");
                return;
            }
            Directory.CreateDirectory(Path.Combine(folder, "received"));
            File.WriteAllBytes(Path.Combine(folder, "received", name), _bytContFich);
            string number = NextExchange();
            acknowledgements.Add(number);
            _strXmlSortie = new XElement("param", new XElement("info_err", ""), new XElement("no_accu_recept", number)).ToString();
        }

        public void CorrellerEnvoyer(string _strXmlEntree, ref string _strXmlSortie, ref Entrant.EnteteRALNEVO _objEntete)
        {
            _strXmlSortie = Correlate(_strXmlEntree);
        }

        public ParamObtnFichValidSorti ObtnFichValid(ParamObtnFichValidEntre objParamEntre)
        {
            string file = Directory.Exists(Path.Combine(folder, "validation")) ? Directory.GetFiles(Path.Combine(folder, "validation")).FirstOrDefault() : null;
            if (file == null)
                throw new FaultException<EVTATEC.ServObtnFichValidB2B.ExceptionRalnevo>(new EVTATEC.ServObtnFichValidB2B.ExceptionRalnevo { Message = "Aucun fichier de validation." });
            return new ParamObtnFichValidSorti { NomFichier = Path.GetFileName(file), Donnees = File.ReadAllBytes(file) };
        }

        /// <summary>
        /// Answers a well-formed claim with a bill number and a token drawn from its content, and
        /// keeps it under claims/; a claim that is not XML gets a processing message.
        /// </summary>
        public ParamTrnsmElctrDemSorti TransmettreElctrDem(ParamTrnsmElctrDemEntre objParamEntre)
        {
            string claim = objParamEntre.ValContXmlDemRecu ?? "";
            try
            {
                XDocument.Parse(claim.TrimStart('\uFEFF'));
            }
            catch (Exception ex)
            {
                return new ParamTrnsmElctrDemSorti { InfoMsgTrait = new[] { new MsgTrait { IdMsg = "XML", TxtMsgFran = "Demande illisible : " + ex.Message } } };
            }
            string bill = NextExchange();
            Directory.CreateDirectory(Path.Combine(folder, "claims"));
            File.WriteAllText(Path.Combine(folder, "claims", bill + ".xml"), claim);
            string token;
            using (SHA1 sha = SHA1.Create())
                token = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(claim))).Replace("-", "").Substring(0, 16);
            return new ParamTrnsmElctrDemSorti
            {
                InfoMsgTrait = new MsgTrait[0],
                ResulRecev = new XElement("resul_recev", new XElement("sta_recev", "1"), new XElement("no_fact_ralnevo", bill), new XElement("jeton_comm", token)).ToString()
            };
        }

        #endregion
    }
}
