namespace Garbenix.Properties {
    public partial class Resources {
        
        public static string Str13008 {
            get {
                return ResourceManager.GetString("Str13008", resourceCulture);
            }
        }

        public static string Str13009 {
            get {
                return ResourceManager.GetString("Str13009", resourceCulture);
            }
        }
        
        public static string Str13010 {
            get {
                return ResourceManager.GetString("Str13010", resourceCulture);
            }
        }
        
        public static string Str13011 {
            get {
                return ResourceManager.GetString("Str13011", resourceCulture);
            }
        }
        
        public static string Str13012 {
            get {
                return ResourceManager.GetString("Str13012", resourceCulture);
            }
        }
        
        public static string Str13013 {
            get {
                return ResourceManager.GetString("Str13013", resourceCulture);
            }
        }
        
        public static string Str13014 {
            get {
                return ResourceManager.GetString("Str13014", resourceCulture);
            }
        }
        
        public static string Str13015 {
            get {
                return ResourceManager.GetString("Str13015", resourceCulture);
            }
        }
        
        public static string Str13016 {
            get {
                return ResourceManager.GetString("Str13016", resourceCulture);
            }
        }
        
        public static string Str13017 {
            get {
                return ResourceManager.GetString("Str13017", resourceCulture);
            }
        }
        
        public static string Str13018 {
            get {
                return ResourceManager.GetString("Str13018", resourceCulture);
            }
        }
        
        public static string Str13019 {
            get {
                return ResourceManager.GetString("Str13019", resourceCulture);
            }
        }
        
        public static string Str13020 {
            get {
                return ResourceManager.GetString("Str13020", resourceCulture);
            }
        }
        
        public static string Str13021 {
            get {
                return ResourceManager.GetString("Str13021", resourceCulture);
            }
        }
        
        public static string Str13022 {
            get {
                return ResourceManager.GetString("Str13022", resourceCulture);
            }
        }
        
        public static string Str13023 {
            get {
                return ResourceManager.GetString("Str13023", resourceCulture);
            }
        }
        
        public static string Str13024 {
            get {
                return ResourceManager.GetString("Str13024", resourceCulture);
            }
        }
        
        public static string Str13025 {
            get {
                return ResourceManager.GetString("Str13025", resourceCulture);
            }
        }
        
        public static string Str13026 {
            get {
                return ResourceManager.GetString("Str13026", resourceCulture);
            }
        }
        
        public static string Str13027 {
            get {
                return ResourceManager.GetString("Str13027", resourceCulture);
            }
        }
        
        public static string Str13028 {
            get {
                return ResourceManager.GetString("Str13028", resourceCulture);
            }
        }
        
        public static string Str13029 {
            get {
                return ResourceManager.GetString("Str13029", resourceCulture);
            }
        }
        
        public static string Str13030 {
            get {
                return ResourceManager.GetString("Str13030", resourceCulture);
            }
        }
        
        public static string Str13031 {
            get {
                return ResourceManager.GetString("Str13031", resourceCulture);
            }
        }
        
        public static string Str13032 {
            get {
                return ResourceManager.GetString("Str13032", resourceCulture);
            }
        }
        
        public static string Str13033 {
            get {
                return ResourceManager.GetString("Str13033", resourceCulture);
            }
        }
        
        public static string Str13034 {
            get {
                return ResourceManager.GetString("Str13034", resourceCulture);
            }
        }
        
        public static string Str13035 {
            get {
                return ResourceManager.GetString("Str13035", resourceCulture);
            }
        }
        
        public static string Str13036 {
            get {
                return ResourceManager.GetString("Str13036", resourceCulture);
            }
        }
        
        public static string Str13037 {
            get {
                return ResourceManager.GetString("Str13037", resourceCulture);
            }
        }
        
        public static string Str13038 {
            get {
                return ResourceManager.GetString("Str13038", resourceCulture);
            }
        }
        
        public static string Str13039 {
            get {
                return ResourceManager.GetString("Str13039", resourceCulture);
            }
        }
        
        public static string Str13040 {
            get {
                return ResourceManager.GetString("Str13040", resourceCulture);
            }
        }
        
        public static string Str13041 {
            get {
                return ResourceManager.GetString("Str13041", resourceCulture);
            }
        }
        
        public static string Str13042 {
            get {
                return ResourceManager.GetString("Str13042", resourceCulture);
            }
        }
        
        public static string Str13043 {
            get {
                return ResourceManager.GetString("Str13043", resourceCulture);
            }
        }
        
        public static string Str13044 {
            get {
                return ResourceManager.GetString("Str13044", resourceCulture);
            }
        }
        
        public static string Str13045 {
            get {
                return ResourceManager.GetString("Str13045", resourceCulture);
            }
        }

        public static string Tol00045 {
            get {
                return ResourceManager.GetString("Tol00045", resourceCulture);
            }
        }
        
        public static string Tol00186 {
            get {
                return ResourceManager.GetString("Tol00186", resourceCulture);
            }
        }
        
        public static string Tol00225 {
            get {
                return ResourceManager.GetString("Tol00225", resourceCulture);
            }
        }
        
        public static string Tol00234 {
            get {
                return ResourceManager.GetString("Tol00234", resourceCulture);
            }
        }
        
        public static string Tol00252 {
            get {
                return ResourceManager.GetString("Tol00252", resourceCulture);
            }
        }
        
        public static string Tol00309 {
            get {
                return ResourceManager.GetString("Tol00309", resourceCulture);
            }
        }
        
        public static string Tol00340 {
            get {
                return ResourceManager.GetString("Tol00340", resourceCulture);
            }
        }
        
        public static string Tol00371 {
            get {
                return ResourceManager.GetString("Tol00371", resourceCulture);
            }
        }
        
        public static string Tol00676 {
            get {
                return ResourceManager.GetString("Tol00676", resourceCulture);
            }
        }
        
        public static string Tol00682 {
            get {
                return ResourceManager.GetString("Tol00682", resourceCulture);
            }
        }
        
        public static string Tol00750 {
            get {
                return ResourceManager.GetString("Tol00750", resourceCulture);
            }
        }
        
        public static string Tol00777 {
            get {
                return ResourceManager.GetString("Tol00777", resourceCulture);
            }
        }
        
        public static string Tol00794 {
            get {
                return ResourceManager.GetString("Tol00794", resourceCulture);
            }
        }
        
        public static string Tol00809 {
            get {
                return ResourceManager.GetString("Tol00809", resourceCulture);
            }
        }
        
        public static string Tol00889 {
            get {
                return ResourceManager.GetString("Tol00889", resourceCulture);
            }
        }
        
        public static string Tol01012 {
            get {
                return ResourceManager.GetString("Tol01012", resourceCulture);
            }
        }
        
        public static string Tol01067 {
            get {
                return ResourceManager.GetString("Tol01067", resourceCulture);
            }
        }
        
        public static string Tol01094 {
            get {
                return ResourceManager.GetString("Tol01094", resourceCulture);
            }
        }
        
        public static string Tol01101 {
            get {
                return ResourceManager.GetString("Tol01101", resourceCulture);
            }
        }
        
        public static string Tol01108 {
            get {
                return ResourceManager.GetString("Tol01108", resourceCulture);
            }
        }
        
        public static string Tol01129 {
            get {
                return ResourceManager.GetString("Tol01129", resourceCulture);
            }
        }
        
        public static string Tol01145 {
            get {
                return ResourceManager.GetString("Tol01145", resourceCulture);
            }
        }
        
        public static string Tol01151 {
            get {
                return ResourceManager.GetString("Tol01151", resourceCulture);
            }
        }
        
        public static string Tol01152 {
            get {
                return ResourceManager.GetString("Tol01152", resourceCulture);
            }
        }
        
        public static string Tol01161 {
            get {
                return ResourceManager.GetString("Tol01161", resourceCulture);
            }
        }
        
        public static string Tol01162 {
            get {
                return ResourceManager.GetString("Tol01162", resourceCulture);
            }
        }
        
        public static string Tol01176 {
            get {
                return ResourceManager.GetString("Tol01176", resourceCulture);
            }
        }
        
        public static string Tol01182 {
            get {
                return ResourceManager.GetString("Tol01182", resourceCulture);
            }
        }
        
        public static string Tol01184 {
            get {
                return ResourceManager.GetString("Tol01184", resourceCulture);
            }
        }
        
        public static string Tol01190 {
            get {
                return ResourceManager.GetString("Tol01190", resourceCulture);
            }
        }
        
        public static string Tol01219 {
            get {
                return ResourceManager.GetString("Tol01219", resourceCulture);
            }
        }
        
        public static string Tol01277 {
            get {
                return ResourceManager.GetString("Tol01277", resourceCulture);
            }
        }
        
        public static string Tol01283 {
            get {
                return ResourceManager.GetString("Tol01283", resourceCulture);
            }
        }
        
        public static string Tol01300 {
            get {
                return ResourceManager.GetString("Tol01300", resourceCulture);
            }
        }
        
        public static string Tol01303 {
            get {
                return ResourceManager.GetString("Tol01303", resourceCulture);
            }
        }
        
        public static string Tol01327 {
            get {
                return ResourceManager.GetString("Tol01327", resourceCulture);
            }
        }
        
        public static string Tol01385 {
            get {
                return ResourceManager.GetString("Tol01385", resourceCulture);
            }
        }
        
        public static string Tol01425 {
            get {
                return ResourceManager.GetString("Tol01425", resourceCulture);
            }
        }
        
        public static string Tol01451 {
            get {
                return ResourceManager.GetString("Tol01451", resourceCulture);
            }
        }
        
        public static string Tol01464 {
            get {
                return ResourceManager.GetString("Tol01464", resourceCulture);
            }
        }
        
        public static string Tol01477 {
            get {
                return ResourceManager.GetString("Tol01477", resourceCulture);
            }
        }

        public static string Tol01491 {
            get {
                return ResourceManager.GetString("Tol01491", resourceCulture);
            }
        }

        public static string Tol01510 {
            get {
                return ResourceManager.GetString("Tol01510", resourceCulture);
            }
        }

        public static string Tol01536 {
            get {
                return ResourceManager.GetString("Tol01536", resourceCulture);
            }
        }

        public static string Tol01621 {
            get {
                return ResourceManager.GetString("Tol01621", resourceCulture);
            }
        }
        
        public static string Tol01803 {
            get {
                return ResourceManager.GetString("Tol01803", resourceCulture);
            }
        }
        
        public static string Tol01805 {
            get {
                return ResourceManager.GetString("Tol01805", resourceCulture);
            }
        }
        
        public static string Tol01809 {
            get {
                return ResourceManager.GetString("Tol01809", resourceCulture);
            }
        }
        
        public static string Tol01839 {
            get {
                return ResourceManager.GetString("Tol01839", resourceCulture);
            }
        }
        
        public static string Tol01869 {
            get {
                return ResourceManager.GetString("Tol01869", resourceCulture);
            }
        }
        
        public static string Tol01909 {
            get {
                return ResourceManager.GetString("Tol01909", resourceCulture);
            }
        }
        
        public static string Tol01915 {
            get {
                return ResourceManager.GetString("Tol01915", resourceCulture);
            }
        }
        
        public static string Tol01922 {
            get {
                return ResourceManager.GetString("Tol01922", resourceCulture);
            }
        }
        
        public static string Tol01933 {
            get {
                return ResourceManager.GetString("Tol01933", resourceCulture);
            }
        }
        
        public static string Tol01934 {
            get {
                return ResourceManager.GetString("Tol01934", resourceCulture);
            }
        }
        
        public static string Tol01950 {
            get {
                return ResourceManager.GetString("Tol01950", resourceCulture);
            }
        }
        
        public static string Tol02136 {
            get {
                return ResourceManager.GetString("Tol02136", resourceCulture);
            }
        }
        
        public static string Tol02174 {
            get {
                return ResourceManager.GetString("Tol02174", resourceCulture);
            }
        }
        
        public static string Tol02190 {
            get {
                return ResourceManager.GetString("Tol02190", resourceCulture);
            }
        }
        
        public static string Tol02250 {
            get {
                return ResourceManager.GetString("Tol02250", resourceCulture);
            }
        }
        
        public static string Tol02255 {
            get {
                return ResourceManager.GetString("Tol02255", resourceCulture);
            }
        }
        
        public static string Tol02264 {
            get {
                return ResourceManager.GetString("Tol02264", resourceCulture);
            }
        }
        
        public static string Tol02287 {
            get {
                return ResourceManager.GetString("Tol02287", resourceCulture);
            }
        }
        
        public static string Tol02304 {
            get {
                return ResourceManager.GetString("Tol02304", resourceCulture);
            }
        }

        public static string Tol02319 {
            get {
                return ResourceManager.GetString("Tol02319", resourceCulture);
            }
        }

        public static string Tol02320 {
            get {
                return ResourceManager.GetString("Tol02320", resourceCulture);
            }
        }

        public static string Tol02339 {
            get {
                return ResourceManager.GetString("Tol02339", resourceCulture);
            }
        }
        
        public static string Tol02340 {
            get {
                return ResourceManager.GetString("Tol02340", resourceCulture);
            }
        }
        
        public static string Tol02350 {
            get {
                return ResourceManager.GetString("Tol02350", resourceCulture);
            }
        }
        
        public static string Tol02409 {
            get {
                return ResourceManager.GetString("Tol02409", resourceCulture);
            }
        }
        
        public static string Tol02446 {
            get {
                return ResourceManager.GetString("Tol02446", resourceCulture);
            }
        }
        
        public static string Tol02495 {
            get {
                return ResourceManager.GetString("Tol02495", resourceCulture);
            }
        }
        
        public static string Tol02514 {
            get {
                return ResourceManager.GetString("Tol02514", resourceCulture);
            }
        }
        
        public static string Tol02587 {
            get {
                return ResourceManager.GetString("Tol02587", resourceCulture);
            }
        }
        
        public static string Tol02991 {
            get {
                return ResourceManager.GetString("Tol02991", resourceCulture);
            }
        }
        
        public static string Tol03106 {
            get {
                return ResourceManager.GetString("Tol03106", resourceCulture);
            }
        }
        
        public static string Tol03120 {
            get {
                return ResourceManager.GetString("Tol03120", resourceCulture);
            }
        }
        
        public static string Tol03121 {
            get {
                return ResourceManager.GetString("Tol03121", resourceCulture);
            }
        }
        
        public static string Tol03201 {
            get {
                return ResourceManager.GetString("Tol03201", resourceCulture);
            }
        }
        
        public static string Tol03208 {
            get {
                return ResourceManager.GetString("Tol03208", resourceCulture);
            }
        }
        
        public static string Tol03236 {
            get {
                return ResourceManager.GetString("Tol03236", resourceCulture);
            }
        }
        
        public static string Tol03274 {
            get {
                return ResourceManager.GetString("Tol03274", resourceCulture);
            }
        }
        
        public static string Tol03279 {
            get {
                return ResourceManager.GetString("Tol03279", resourceCulture);
            }
        }
        
        public static string Tol03325 {
            get {
                return ResourceManager.GetString("Tol03325", resourceCulture);
            }
        }
        
        public static string Tol03521 {
            get {
                return ResourceManager.GetString("Tol03521", resourceCulture);
            }
        }
        
        public static string Tol03522 {
            get {
                return ResourceManager.GetString("Tol03522", resourceCulture);
            }
        }
        
        public static string Tol03523 {
            get {
                return ResourceManager.GetString("Tol03523", resourceCulture);
            }
        }
        
        public static string Tol03524 {
            get {
                return ResourceManager.GetString("Tol03524", resourceCulture);
            }
        }
        
        public static string Tol03525 {
            get {
                return ResourceManager.GetString("Tol03525", resourceCulture);
            }
        }
        
        public static string Tol03527 {
            get {
                return ResourceManager.GetString("Tol03527", resourceCulture);
            }
        }
        
        public static string Tol03529 {
            get {
                return ResourceManager.GetString("Tol03529", resourceCulture);
            }
        }
        
        public static string Tol03530 {
            get {
                return ResourceManager.GetString("Tol03530", resourceCulture);
            }
        }
        
        public static string Tol03531 {
            get {
                return ResourceManager.GetString("Tol03531", resourceCulture);
            }
        }
        
        public static string Tol03532 {
            get {
                return ResourceManager.GetString("Tol03532", resourceCulture);
            }
        }
        
        public static string Tol03533 {
            get {
                return ResourceManager.GetString("Tol03533", resourceCulture);
            }
        }
        
        public static string Tol03534 {
            get {
                return ResourceManager.GetString("Tol03534", resourceCulture);
            }
        }
        
        public static string Tol03535 {
            get {
                return ResourceManager.GetString("Tol03535", resourceCulture);
            }
        }
        
        public static string Tol03536 {
            get {
                return ResourceManager.GetString("Tol03536", resourceCulture);
            }
        }
        
        public static string Tol03537 {
            get {
                return ResourceManager.GetString("Tol03537", resourceCulture);
            }
        }
        
        public static string Tol03538 {
            get {
                return ResourceManager.GetString("Tol03538", resourceCulture);
            }
        }
        
        public static string Tol03539 {
            get {
                return ResourceManager.GetString("Tol03539", resourceCulture);
            }
        }
        
        public static string Tol03541 {
            get {
                return ResourceManager.GetString("Tol03541", resourceCulture);
            }
        }
        
        public static string Tol03542 {
            get {
                return ResourceManager.GetString("Tol03542", resourceCulture);
            }
        }
        
        public static string Tol03544 {
            get {
                return ResourceManager.GetString("Tol03544", resourceCulture);
            }
        }
        
        public static string Tol03545 {
            get {
                return ResourceManager.GetString("Tol03545", resourceCulture);
            }
        }
        
        public static string Tol03546 {
            get {
                return ResourceManager.GetString("Tol03546", resourceCulture);
            }
        }
        
        public static string Tol03547 {
            get {
                return ResourceManager.GetString("Tol03547", resourceCulture);
            }
        }
        
        public static string Tol03548 {
            get {
                return ResourceManager.GetString("Tol03548", resourceCulture);
            }
        }
        
        public static string Tol03549 {
            get {
                return ResourceManager.GetString("Tol03549", resourceCulture);
            }
        }
        
        public static string Tol03550 {
            get {
                return ResourceManager.GetString("Tol03550", resourceCulture);
            }
        }
        
        public static string Tol03552 {
            get {
                return ResourceManager.GetString("Tol03552", resourceCulture);
            }
        }
        
        public static string Tol03553 {
            get {
                return ResourceManager.GetString("Tol03553", resourceCulture);
            }
        }
        
        public static string Tol03554 {
            get {
                return ResourceManager.GetString("Tol03554", resourceCulture);
            }
        }
        
        public static string Tol03555 {
            get {
                return ResourceManager.GetString("Tol03555", resourceCulture);
            }
        }
        
        public static string Tol03556 {
            get {
                return ResourceManager.GetString("Tol03556", resourceCulture);
            }
        }
        
        public static string Tol03558 {
            get {
                return ResourceManager.GetString("Tol03558", resourceCulture);
            }
        }
        
        public static string Tol03559 {
            get {
                return ResourceManager.GetString("Tol03559", resourceCulture);
            }
        }
        
        public static string Tol03560 {
            get {
                return ResourceManager.GetString("Tol03560", resourceCulture);
            }
        }
        
        public static string Tol03561 {
            get {
                return ResourceManager.GetString("Tol03561", resourceCulture);
            }
        }
        
        public static string Tol03562 {
            get {
                return ResourceManager.GetString("Tol03562", resourceCulture);
            }
        }
        
        public static string Tol03563 {
            get {
                return ResourceManager.GetString("Tol03563", resourceCulture);
            }
        }
        
        public static string Tol03565 {
            get {
                return ResourceManager.GetString("Tol03565", resourceCulture);
            }
        }
        
        public static string Tol03566 {
            get {
                return ResourceManager.GetString("Tol03566", resourceCulture);
            }
        }
        
        public static string Tol03567 {
            get {
                return ResourceManager.GetString("Tol03567", resourceCulture);
            }
        }
        
        public static string Tol03568 {
            get {
                return ResourceManager.GetString("Tol03568", resourceCulture);
            }
        }
        
        public static string Tol03569 {
            get {
                return ResourceManager.GetString("Tol03569", resourceCulture);
            }
        }
        
        public static string Tol03571 {
            get {
                return ResourceManager.GetString("Tol03571", resourceCulture);
            }
        }
        
        public static string Tol03574 {
            get {
                return ResourceManager.GetString("Tol03574", resourceCulture);
            }
        }
        
        public static string Tol03575 {
            get {
                return ResourceManager.GetString("Tol03575", resourceCulture);
            }
        }
        
        public static string Tol03576 {
            get {
                return ResourceManager.GetString("Tol03576", resourceCulture);
            }
        }
        
        public static string Tol03577 {
            get {
                return ResourceManager.GetString("Tol03577", resourceCulture);
            }
        }
        
        public static string Tol03578 {
            get {
                return ResourceManager.GetString("Tol03578", resourceCulture);
            }
        }
        
        public static string Tol03579 {
            get {
                return ResourceManager.GetString("Tol03579", resourceCulture);
            }
        }
        
        public static string Tol03581 {
            get {
                return ResourceManager.GetString("Tol03581", resourceCulture);
            }
        }
        
        public static string Tol03582 {
            get {
                return ResourceManager.GetString("Tol03582", resourceCulture);
            }
        }
        
        public static string Tol03583 {
            get {
                return ResourceManager.GetString("Tol03583", resourceCulture);
            }
        }
        
        public static string Tol03584 {
            get {
                return ResourceManager.GetString("Tol03584", resourceCulture);
            }
        }
        
        public static string Tol03585 {
            get {
                return ResourceManager.GetString("Tol03585", resourceCulture);
            }
        }
        
        public static string Tol03586 {
            get {
                return ResourceManager.GetString("Tol03586", resourceCulture);
            }
        }
        
        public static string Tol03587 {
            get {
                return ResourceManager.GetString("Tol03587", resourceCulture);
            }
        }
        
        public static string Tol03588 {
            get {
                return ResourceManager.GetString("Tol03588", resourceCulture);
            }
        }
        
        public static string Tol03590 {
            get {
                return ResourceManager.GetString("Tol03590", resourceCulture);
            }
        }
        
        public static string Tol03591 {
            get {
                return ResourceManager.GetString("Tol03591", resourceCulture);
            }
        }
        
        public static string Tol03592 {
            get {
                return ResourceManager.GetString("Tol03592", resourceCulture);
            }
        }
        
        public static string Tol03593 {
            get {
                return ResourceManager.GetString("Tol03593", resourceCulture);
            }
        }
        
        public static string Tol03594 {
            get {
                return ResourceManager.GetString("Tol03594", resourceCulture);
            }
        }
        
        public static string Tol03595 {
            get {
                return ResourceManager.GetString("Tol03595", resourceCulture);
            }
        }
        
        public static string Tol03596 {
            get {
                return ResourceManager.GetString("Tol03596", resourceCulture);
            }
        }
        
        public static string Tol03598 {
            get {
                return ResourceManager.GetString("Tol03598", resourceCulture);
            }
        }
        
        public static string Tol03601 {
            get {
                return ResourceManager.GetString("Tol03601", resourceCulture);
            }
        }
        
        public static string Tol03602 {
            get {
                return ResourceManager.GetString("Tol03602", resourceCulture);
            }
        }
        
        public static string Tol03603 {
            get {
                return ResourceManager.GetString("Tol03603", resourceCulture);
            }
        }
        
        public static string Tol03604 {
            get {
                return ResourceManager.GetString("Tol03604", resourceCulture);
            }
        }
        
        public static string Tol03611 {
            get {
                return ResourceManager.GetString("Tol03611", resourceCulture);
            }
        }
        
        public static string Tol03612 {
            get {
                return ResourceManager.GetString("Tol03612", resourceCulture);
            }
        }
        
        public static string Tol03613 {
            get {
                return ResourceManager.GetString("Tol03613", resourceCulture);
            }
        }
        
        public static string Tol03614 {
            get {
                return ResourceManager.GetString("Tol03614", resourceCulture);
            }
        }
        
        public static string Tol03615 {
            get {
                return ResourceManager.GetString("Tol03615", resourceCulture);
            }
        }
        
        public static string Tol03616 {
            get {
                return ResourceManager.GetString("Tol03616", resourceCulture);
            }
        }
        
        public static string Tol03617 {
            get {
                return ResourceManager.GetString("Tol03617", resourceCulture);
            }
        }
        
        public static string Tol03618 {
            get {
                return ResourceManager.GetString("Tol03618", resourceCulture);
            }
        }
        
        public static string Tol03619 {
            get {
                return ResourceManager.GetString("Tol03619", resourceCulture);
            }
        }
        
        public static string Tol03621 {
            get {
                return ResourceManager.GetString("Tol03621", resourceCulture);
            }
        }
        
        public static string Tol03622 {
            get {
                return ResourceManager.GetString("Tol03622", resourceCulture);
            }
        }
        
        public static string Tol03623 {
            get {
                return ResourceManager.GetString("Tol03623", resourceCulture);
            }
        }
        
        public static string Tol03624 {
            get {
                return ResourceManager.GetString("Tol03624", resourceCulture);
            }
        }
        
        public static string Tol03625 {
            get {
                return ResourceManager.GetString("Tol03625", resourceCulture);
            }
        }

        public static string Tol03649 {
            get {
                return ResourceManager.GetString("Tol03649", resourceCulture);
            }
        }
        
        public static string Tol06598 {
            get {
                return ResourceManager.GetString("Tol06598", resourceCulture);
            }
        }
        
        public static string Tol06608 {
            get {
                return ResourceManager.GetString("Tol06608", resourceCulture);
            }
        }
        
        public static string Tol09003 {
            get {
                return ResourceManager.GetString("Tol09003", resourceCulture);
            }
        }
        
        public static byte[] 검색한송장번호는없는자료입니다 {
            get {
                object obj = ResourceManager.GetObject("검색한송장번호는없는자료입니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 검수가완료된제품입니다 {
            get {
                object obj = ResourceManager.GetObject("검수가완료된제품입니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 검수가진행중인상태가아닙니다 {
            get {
                object obj = ResourceManager.GetObject("검수가진행중인상태가아닙니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 모든상품의검수스캔이완료되었습니다 {
            get {
                object obj = ResourceManager.GetObject("모든상품의검수스캔이완료되었습니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 상품의체크수량이초과되었습니다 {
            get {
                object obj = ResourceManager.GetObject("상품의체크수량이초과되었습니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 설치된카메라가없습니다검수시영상촬영은되지않습니다 {
            get {
                object obj = ResourceManager.GetObject("설치된카메라가없습니다검수시영상촬영은되지않습니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 송장번호를잘못입력하였습니다 {
            get {
                object obj = ResourceManager.GetObject("송장번호를잘못입력하였습니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 스캔을시작합니다 {
            get {
                object obj = ResourceManager.GetObject("스캔을시작합니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 이미검수완료된송장입니다 {
            get {
                object obj = ResourceManager.GetObject("이미검수완료된송장입니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 작업을중지합니다 {
            get {
                object obj = ResourceManager.GetObject("작업을중지합니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 정말_패킹완료처리된자료를_취소하시겠습니까 {
            get {
                object obj = ResourceManager.GetObject("정말_패킹완료처리된자료를_취소하시겠습니까", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 주문상품이아닙니다 {
            get {
                object obj = ResourceManager.GetObject("주문상품이아닙니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 체크수량이초과되었습니다 {
            get {
                object obj = ResourceManager.GetObject("체크수량이초과되었습니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 촬영을시작합니다 {
            get {
                object obj = ResourceManager.GetObject("촬영을시작합니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 촬영을잠시중지합니다 {
            get {
                object obj = ResourceManager.GetObject("촬영을잠시중지합니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 촬영을재개합니다 {
            get {
                object obj = ResourceManager.GetObject("촬영을재개합니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 촬영을종료합니다 {
            get {
                object obj = ResourceManager.GetObject("촬영을종료합니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 촬영중인상태가아닙니다 {
            get {
                object obj = ResourceManager.GetObject("촬영중인상태가아닙니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 해당바코드로상품을찾을수없습니다 {
            get {
                object obj = ResourceManager.GetObject("해당바코드로상품을찾을수없습니다", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] 확인 {
            get {
                object obj = ResourceManager.GetObject("확인", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
