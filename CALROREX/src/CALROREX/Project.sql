CREATE TABLE Project (
	ProjectName TEXT(50) CONSTRAINT PK_Project PRIMARY KEY,
	Properties LONGTEXT
);
CREATE TABLE Floor (
	idFloor COUNTER CONSTRAINT PK_Floor PRIMARY KEY,
	Name TEXT(50),
	ProjectName TEXT(50),
	CONSTRAINT FK_Floor_Project FOREIGN KEY (ProjectName) REFERENCES Project (ProjectName) ON UPDATE CASCADE ON DELETE CASCADE
);
CREATE TABLE Room (
	idRoom COUNTER CONSTRAINT PK_Room PRIMARY KEY,
	idFloor LONG,
	Name TEXT(50),
	CONSTRAINT FK_Room_Floor FOREIGN KEY (idFloor) REFERENCES Floor (idFloor) ON DELETE CASCADE
);
CREATE TABLE Station (
	idStation COUNTER CONSTRAINT PK_Station PRIMARY KEY,
	idRoom LONG,
	Name TEXT(50),
	Ubication TEXT(50),
	StationNumber LONG,
	PartNumber TEXT(50),
	S2_S1 TEXT(50),
	MaxInputs LONG,
	FieldLabel TEXT(50),
	PlateColor TEXT(50),
	ButtonColor TEXT(50),
	FacePlatePN TEXT(50),
	CONSTRAINT FK_Station_Room FOREIGN KEY (idRoom) REFERENCES Room (idRoom) ON DELETE CASCADE
);
CREATE TABLE Switch (
	idSwitch COUNTER CONSTRAINT PK_Switch PRIMARY KEY,
	idStation LONG,
	Name TEXT(50),
	[Number] LONG,
	[Function] BYTE,
	INS YESNO,
	DMT YESNO,
	GL YESNO,
	XL YESNO,
	Flag BYTE,
	Rate BYTE,
	PSTNumber BYTE,
	XTNLevel BYTE,
	CONSTRAINT FK_Switch_Station FOREIGN KEY (idStation) REFERENCES Station (idStation) ON DELETE CASCADE
);
CREATE TABLE Rate (
	idSwitch LONG CONSTRAINT PK_Rate PRIMARY KEY,
	Sec YESNO,
	CONSTRAINT FK_Rate_Switch FOREIGN KEY (idSwitch) REFERENCES Switch (idSwitch) ON DELETE CASCADE
);
CREATE TABLE Load (
	idLoad COUNTER CONSTRAINT PK_Load PRIMARY KEY,
	idRoom LONG,
	Name TEXT(50),
	Power LONG,
	Type TEXT(50),
	Dimmable YESNO,
	Assigned YESNO,
	CRNumber TEXT(50),
	CONSTRAINT FK_Load_Room FOREIGN KEY (idRoom) REFERENCES Room (idRoom) ON DELETE CASCADE
);
CREATE TABLE PowerPack (
	idPowerPack COUNTER CONSTRAINT PK_PowerPack PRIMARY KEY,
	ProjectName TEXT(50),
	Name TEXT(50),
	Box1 LONG,
	Box2 LONG,
	S2_S1_1 TEXT(50),
	S2_S1_2 TEXT(50),
	Ubication TEXT(50),
	PartNumber TEXT(50),
	CONSTRAINT FK_PowerPack_Project FOREIGN KEY (ProjectName) REFERENCES Project (ProjectName) ON UPDATE CASCADE ON DELETE CASCADE
);
CREATE TABLE Outp (
	idOutput COUNTER CONSTRAINT PK_Outp PRIMARY KEY,
	idPowerPack LONG,
	Name TEXT(50),
	CRNumber TEXT(50),
	OutputNum LONG,
	BreakerNum LONG,
	BreakerPhase TEXT(50),
	Comments LONGTEXT,
	Assigned YESNO,
	CONSTRAINT FK_Outp_PowerPack FOREIGN KEY (idPowerPack) REFERENCES PowerPack (idPowerPack) ON DELETE CASCADE
);
CREATE TABLE LoadOutput (
	idLoad LONG,
	idOutput LONG,
	CONSTRAINT PK_LoadOutput PRIMARY KEY (idLoad, idOutput),
	CONSTRAINT FK_LoadOutput_Load FOREIGN KEY (idLoad) REFERENCES Load (idLoad) ON DELETE CASCADE,
	CONSTRAINT FK_LoadOutput_Outp FOREIGN KEY (idOutput) REFERENCES Outp (idOutput) ON DELETE CASCADE
);
CREATE TABLE SwitchLoad (
	idLoad LONG,
	idSwitch LONG,
	CONSTRAINT PK_SwitchLoad PRIMARY KEY (idLoad, idSwitch),
	CONSTRAINT FK_SwitchLoad_Load FOREIGN KEY (idLoad) REFERENCES Load (idLoad) ON DELETE CASCADE,
	CONSTRAINT FK_SwitchLoad_Switch FOREIGN KEY (idSwitch) REFERENCES Switch (idSwitch) ON DELETE CASCADE
);
CREATE TABLE ExcludedLoads (
	idLoad LONG,
	idSwitch LONG,
	CONSTRAINT PK_ExcludedLoads PRIMARY KEY (idLoad, idSwitch),
	CONSTRAINT FK_ExcludedLoads_Load FOREIGN KEY (idLoad) REFERENCES Load (idLoad) ON DELETE CASCADE,
	CONSTRAINT FK_ExcludedLoads_Switch FOREIGN KEY (idSwitch) REFERENCES Switch (idSwitch) ON DELETE CASCADE
);
CREATE TABLE PriceList (
	PartNumber TEXT(50) CONSTRAINT PK_PriceList PRIMARY KEY,
	Description TEXT(255),
	Price CURRENCY
);
CREATE TABLE pass (
	pass TEXT(50)
);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PSC-08', 'PSC-08 station, 8 inputs', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PSC-16', 'PSC-16 station, 16 inputs', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('SA', 'SA station series', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('CA', 'CA station series', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('DCI16', 'DCI16 station, 16 inputs', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP02', 'Face plate, 2 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP04', 'Face plate, 4 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP06', 'Face plate, 6 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP08', 'Face plate, 8 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP10', 'Face plate, 10 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP12', 'Face plate, 12 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP14', 'Face plate, 14 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('FCP16', 'Face plate, 16 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PS01', 'Face plate, 1 button', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PS02', 'Face plate, 2 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PS03', 'Face plate, 3 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PS04', 'Face plate, 4 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PS05', 'Face plate, 5 buttons', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PD404', 'PD404 power pack, 4 circuits, 500 W each', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PD408', 'PD408 power pack, 4 circuits, 1000 W each', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PD804', 'PD804 power pack, 8 circuits in two boxes, 500 W each', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('PD216', 'PD216 power pack, 2 circuits, 2000 W each', 0);
INSERT INTO PriceList (PartNumber, Description, Price) VALUES ('DCO-4', 'DCO-4 power pack, 4 circuits, 1000 W each', 0);
INSERT INTO pass (pass) VALUES ('PASSWORD');
